/*
 * Builds a window that asks for upload credentials and publishes the open scenario. The
 * constructor lays out username and password rows prefilled from AppConfig, plus accept, cancel
 * and register buttons that all report to this window. On accept, Clicked stores the credentials
 * back into AppConfig, saves the scenario into the upload folder under its guid, uploads the
 * scenario file and thumbnail, and maps the returned status string to a localized message. The
 * window closes only on a successful upload or on cancel.
 */
using GarraLia.Model;
using GarraLia.Util;
using System;
using fenrirex;
using System.Diagnostics;
using System.ComponentModel;

namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// Acts as its own button handler: each ButtonControl gets this as its listener, and Clicked
    /// tells the buttons apart by id.
    /// </summary>
    public class PublishScenarioWindow : WindowControl, IButtonEvent
    {

        private TextboxControl textbox_username;
        private TextboxControl textbox_password;

        private ButtonControl btn_accept;
        private ButtonControl btn_cancel;
        private ButtonControl btn_register;

        public PublishScenarioWindow(string id, EditorGUI guiHost)
            : base(id,  Locale.Get("publishscenariowindow.title"), new Vector2(670, 380), guiHost)
        {
            // Each row is a fixed 480-wide container centered in the window. The label is
            // vertically centered, and a 340x45 textbox is aligned right. The two rows sit at Y
            // 100 and 150.
            ContainerControl ctrlusername = new ContainerControl("conti_username");
            LabelControl lblusername = new LabelControl("lbl_username", Locale.Get("publishscenariowindow.label.username"), HorizontalAlignment.None, VerticalAlignment.None);
            lblusername.verticalAlignment = VerticalAlignment.Center;
            ctrlusername.AddChild(lblusername);
            textbox_username = new TextboxControl("textbox_username",  new Vector2(340, 45), false);
            textbox_username.horizontalAlignment = HorizontalAlignment.Right;
            // Because the textbox is prefilled from AppConfig, credentials entered on an earlier
            // accept reappear the next time the window is built.
            textbox_username.Text = AppConfig.Username;
            ctrlusername.AddChild(textbox_username);
            ctrlusername.FixedSize = true;
            ctrlusername.Size.X = 480;
            ctrlusername.Position.Y = 100;
            ctrlusername.horizontalAlignment = HorizontalAlignment.Center;
            this.AddChild(ctrlusername); 

            ContainerControl ctrlpassword = new ContainerControl("conti_password");
            LabelControl lblpassword = new LabelControl("lbl_password", Locale.Get("publishscenariowindow.label.password"), HorizontalAlignment.None, VerticalAlignment.None);
            lblpassword.verticalAlignment = VerticalAlignment.Center;
            ctrlpassword.AddChild(lblpassword);
            textbox_password = new TextboxControl("textbox_password",  new Vector2(340, 45), false);
            textbox_password.horizontalAlignment = HorizontalAlignment.Right;
            // The base only forwards this flag, and the textbox itself masks the typed characters.
            textbox_password.PasswordField = true;
            textbox_password.Text = AppConfig.Password;
            ctrlpassword.AddChild(textbox_password);
            ctrlpassword.FixedSize = true;
            ctrlpassword.Size.X = 480;
            ctrlpassword.Position.Y = 150;
            ctrlpassword.horizontalAlignment = HorizontalAlignment.Center;
            this.AddChild(ctrlpassword);

            
            btn_accept = new ButtonControl("btn_accept", "btn_accept", this, HorizontalAlignment.Right, VerticalAlignment.Bottom); 
            btn_accept.Position.Y -= 20; 
            btn_accept.Position.X = 50; 
            btn_accept.Disabled = false;
            this.AddChild(btn_accept);

            btn_cancel = new ButtonControl("btn_cancel", "btn_cancel", this, HorizontalAlignment.Right, VerticalAlignment.Bottom); 
            btn_cancel.Position.Y -= 20; 
            btn_cancel.Position.X = 130;
            this.AddChild(btn_cancel);

            // The register button uses a small text-button sprite and carries a centered label as
            // its child, so its text comes from the locale.
            btn_register = new ButtonControl("btn_register", "btn_text_small", this, HorizontalAlignment.Left, VerticalAlignment.Bottom);
            btn_register.Position.Y = -4;
            btn_register.Position.X = 50;
            btn_register.Tooltip = Locale.Get("publishscenariowindow.button.tooltip.register");
            btn_register.TooltipOffset = new Vector2(0, 20);
            this.AddChild(btn_register);
            LabelControl lblRegister = new LabelControl("lbl_register", Locale.Get("publishscenariowindow.button.register"), HorizontalAlignment.Center, VerticalAlignment.Center);
            lblRegister.Position.Y = 0;
            lblRegister.Position.X = 0;
            btn_register.AddChild(lblRegister); 
        }

        /// <summary>
        /// The three id checks are separate ifs rather than else-ifs, and a given id matches at
        /// most one of them.
        /// </summary>
        public void Clicked(string buttonId)
        {
            if (buttonId == "btn_register")
            {
                // Any exception from opening the registration page is dropped, so a failed launch
                // leaves the window as it was.
                try
                {
                    Process.Start("http://editor-portal.example/index.php/user/register/");
                }
                catch (Win32Exception)
                {

                }
                catch (Exception)
                {

                }
            }

            if (buttonId == "btn_accept")
            {
                // Credentials go into AppConfig before the upload, so they are kept even when it
                // fails.
                AppConfig.Username = textbox_username.Text;
                AppConfig.Password = textbox_password.Text;

                ScenarioModel model = _guiHost._host.ScenarioCtrl.Scenario;

                // These paths assume Save writes <guid>.cyrevio and <guid>.png into
                // EDITOR_UPLOAD_FOLDER, the same folder and name passed to it below.
                string pathScenario = AppConfig.EDITOR_UPLOAD_FOLDER + "/" + model.info.guid + ".cyrevio";
                string pathThumb = AppConfig.EDITOR_UPLOAD_FOLDER + "/" + model.info.guid + ".png";

                // Save runs before Upload because Upload reads the scenario and thumbnail from the
                // two paths built above.
                _guiHost._host.ScenarioCtrl.Save(AppConfig.EDITOR_UPLOAD_FOLDER, model.info.guid, true);

                // Upload answers with a status string. "OK" means success, each known failure code
                // picks its own message, and any other text falls through to the generic failure
                // message.
                string result = CMSCommunicator.Upload(AppConfig.Username, AppConfig.Password, pathScenario, pathThumb);
                if (result == "OK")
                { 
                    // Only success closes the window, so after a failure the entered values stay
                    // in place for another try.
                    CallOnWindowClose();
                    _guiHost.ShowMessage( Locale.Get("publishscenariowindow.message.upload.title") , Locale.Get("publishscenariowindow.message.upload.success"));
                }
                else if (result == "INVALID USER")
                {
                    _guiHost.ShowMessage(Locale.Get("publishscenariowindow.message.upload.title"), Locale.Get("publishscenariowindow.message.upload.fail.invaliduser"));
                }
                else if (result == "INVALID BINARY")
                {
                    _guiHost.ShowMessage(Locale.Get("publishscenariowindow.message.upload.title"), Locale.Get("publishscenariowindow.message.upload.fail.invalidbinary"));
                }
                else if (result == "INVALID IMAGE")
                {
                    _guiHost.ShowMessage(Locale.Get("publishscenariowindow.message.upload.title"), Locale.Get("publishscenariowindow.message.upload.fail.invalidimage"));
                }
                else if (result == "GUID ALREADY TAKEN")
                {
                    _guiHost.ShowMessage(Locale.Get("publishscenariowindow.message.upload.title"), Locale.Get("publishscenariowindow.message.upload.fail.guidtaken"));
                }
                else if (result == "FLOODING")
                {
                    _guiHost.ShowMessage(Locale.Get("publishscenariowindow.message.upload.title"), Locale.Get("publishscenariowindow.message.upload.fail.flooding"));
                }
                else if (result == "NO_CONNECTION")
                {
                    _guiHost.ShowMessage(Locale.Get("publishscenariowindow.message.upload.title"), Locale.Get("publishscenariowindow.message.upload.fail.noconnection"));
                }
                else
                {
                    // The raw result is passed to Locale.Get as an argument so that an unexpected
                    // response can appear in the message.
                    _guiHost.ShowMessage(Locale.Get("publishscenariowindow.message.upload.title"), Locale.Get("publishscenariowindow.message.upload.fail.else", result));
                }
            }

            if (buttonId == "btn_cancel")
            {
                CallOnWindowClose();
            }
        }

        public void Selected(string buttonId)
        {

        }

        public void Deselected(string buttonId)
        {

        }

        /// <summary>
        /// Keeps both textboxes' visibility in step with the window's. The null checks cover a call
        /// made before the constructor has assigned them.
        /// </summary>
        protected override void OnVisibilityChanged()
        {
            if (textbox_username != null)
            {
                textbox_username.Visible = Visible;
            }

            if (textbox_password != null)
            {
                textbox_password.Visible = Visible;
            }
        }
    }
}
