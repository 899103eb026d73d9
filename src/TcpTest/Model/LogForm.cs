/*
 * Keeps three shared static lists of forms and closes and removes a form from a given list by
 * matching the form's Name to an IP string.
 */
using System.Windows.Forms;
using System.Collections.Generic;
namespace TcpTest.Model {
    public class LogForm {
        public static List<Form> loglist = new List<Form>();

        public static List<Form> curlist = new List<Form>();

        public static List<Form> shilist = new List<Form>();

        /// <summary>
        /// Stops at the first form whose Name equals ip, and returns false when no form matches.
        /// </summary>
        public static bool DeleteFormByIp(string ip, List<Form> formlist) {
            Form f = null;
            foreach (Form lf in formlist) {
                if (lf.Name == ip) {
                    f = lf;
                    f.Close();
                    break;
                }
            }
            if (f != null) {
                return formlist.Remove(f);
            }

            return false;
        }
    }
}
