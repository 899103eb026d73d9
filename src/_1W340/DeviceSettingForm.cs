/*
 * A shared dialog for changing one network value of a chosen device. The constructor lays out four
 * labelled rows. OnLoad fills the combo box with the Ip of each device in ArryModel.devicelist.
 * Choosing an entry shows that device's name and current value, and Save validates, reconnects and
 * sends. Subclasses supply CurrentValue and SendValue, and may replace IsValid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TcpTest.Model;
using TcpTest.ZALDEREN;

namespace _1W340
{
    /// <summary>
    /// Base of ModifyGateway, ModifyHostAddress and UpdateNetmask: choose a device, see its
    /// current value, type a new one and send it. The device resets after a change; the next
    /// change, or the next poll, reconnects.
    /// </summary>
    public abstract class DeviceSettingForm : DeviceChangeForm
    {
        public ComboBox cboips;
        public Label lblDeviceName;
        public Label lblCurrent;
        public TextBox txtValue;
        public Button btnSave;

        protected DeviceSettingForm(string name, string titleEn, string titleCn, string valueEn, string valueCn)
        {
            string[] labels = {
                Lang("Device IP:", "设备IP："), Lang("Device name:", "设备名称："),
                Lang("Current " + valueEn + ":", "当前" + valueCn + "："), Lang("New " + valueEn + ":", "新" + valueCn + "：") };
            // Each label sits 32 pixels below the one before, at y 18, 50, 82 and 114. These line
            // up with the combo box, the name, the current value and the text box at y 15, 50, 82
            // and 111.
            for (int i = 0; i < labels.Length; i++)
            {
                Label label = new Label();
                label.Text = labels[i];
                label.SetBounds(12, 18 + i * 32, 150, 20);
                Controls.Add(label);
            }
            cboips = new ComboBox();
            cboips.DropDownStyle = ComboBoxStyle.DropDownList;
            cboips.SetBounds(166, 15, 180, 22);
            cboips.SelectedIndexChanged += new EventHandler(cboips_SelectedIndexChanged);
            lblDeviceName = new Label();
            lblDeviceName.SetBounds(166, 50, 180, 20);
            lblCurrent = new Label();
            lblCurrent.SetBounds(166, 82, 180, 20);
            txtValue = new TextBox();
            txtValue.SetBounds(166, 111, 180, 22);
            btnSave = new Button();
            btnSave.Text = Lang("Save", "保存");
            btnSave.SetBounds(271, 146, 75, 26);
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.AddRange(new Control[] { cboips, lblDeviceName, lblCurrent, txtValue, btnSave });
            Name = name;
            Text = Lang(titleEn, titleCn);
            ClientSize = new Size(360, 186);
        }

        /// <summary>The device's value that this form changes.</summary>
        protected abstract string CurrentValue(DeviceModel device);

        /// <summary>True when the typed value may be sent.</summary>
        protected virtual bool IsValid(string value)
        {
            return IsIPv4(value);
        }

        /// <summary>Sends the new value; true when the device took it and reset.</summary>
        protected abstract bool SendValue(DeviceModel device, string value);

        protected override void OnLoad(EventArgs e)
        {
            // The base OnLoad runs first, so polling is paused and the Start/Stop states are
            // stored before any device lookup starts. Setting SelectedIndex below raises
            // SelectedIndexChanged, which shows the first device at once. With no devices the
            // labels stay empty.
            base.OnLoad(e);
            foreach (DeviceModel d in ArryModel.devicelist)
            {
                cboips.Items.Add(d.Ip);
            }
            if (cboips.Items.Count > 0)
            {
                cboips.SelectedIndex = 0;
            }
        }

        private void cboips_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Save is re-enabled on each new selection.
            btnSave.Enabled = true;
            DeviceModel device = IpDAL.GetDeviceModelByIp(cboips.Text);
            if (device != null)
            {
                lblDeviceName.Text = device.DeviceName ?? "";
                // A null value from the subclass shows as an empty label instead of throwing on
                // Trim.
                lblCurrent.Text = (CurrentValue(device) ?? "").Trim();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DeviceModel device = IpDAL.GetDeviceModelByIp(cboips.Text);
            string value = txtValue.Text.Trim();
            if (device == null)
            {
                MessageBox.Show(Lang("Please select a device", "请选择设备"));
                return;
            }
            if (!IsValid(value))
            {
                MessageBox.Show(Lang("Please enter a correct address", "请输入正确的地址"));
                return;
            }
            // The send runs on the UI thread and blocks it. The button is disabled and the wait
            // cursor shown until it returns.
            btnSave.Enabled = false;
            Cursor = Cursors.WaitCursor;
            bool ok = false;
            try
            {
                // The device resets after each accepted change, which ends its stored socket, so a
                // fresh connection is made first when none is connected. Any exception from the
                // reconnect or the send is swallowed and leaves ok false, so the user sees a
                // failure message.
                AddDevice.Reconnect(device.Ip);
                ok = SendValue(device, value);
            }
            catch (Exception)
            { }
            Cursor = Cursors.Default;
            btnSave.Enabled = true;
            if (ok)
            {
                // The current value is read again, so the label shows whatever the device model
                // holds after the send.
                lblCurrent.Text = (CurrentValue(device) ?? "").Trim();
                MessageBox.Show(Lang("Successfully modified", "修改成功!"));
            }
            else
            {
                MessageBox.Show(Lang("Modification failed", "修改失败!"));
            }
        }
    }
}
