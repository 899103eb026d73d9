using System.Text.RegularExpressions;

namespace TEMPerV21
{
    /// <summary>
    /// Checks of e-mail addresses typed into the Email form.
    /// </summary>
    public class EvleNoHelp
    {
        /// <summary>
        /// True when the whole text is a well-formed address; false on null or empty.
        /// </summary>
        public static bool checkemial(string email)
        {
            if (string.IsNullOrEmpty(email)) return false;
            return Regex.IsMatch(email, @"^[\w!#$%&'*+/=?^`{|}~-]+(\.[\w!#$%&'*+/=?^`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$");
        }

        /// <summary>
        /// True when there is exactly one '@', neither first nor last, with a '.' after it.
        /// </summary>
        public bool validAtSym(string email)
        {
            if (string.IsNullOrEmpty(email)) return false;
            int at = email.IndexOf('@');
            if (at <= 0 || at == email.Length - 1 || email.LastIndexOf('@') != at) return false;
            return email.IndexOf('.', at) > at;
        }
    }
}
