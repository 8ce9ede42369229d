/*
 * Supports a change-password form. One item lists the password kinds the user may pick, holds the
 * label and the entered text for each field, and checks the input before asking the user to
 * confirm. The constructor fills the kind list, but only for the three edit actions it knows.
 * OnPasswordTypeChanged should run after SelectIndex changes: it clears the typed values and swaps
 * the labels and error texts for the chosen kind. ConfirmEdit then validates using those error
 * texts and shows a yes/no dialog, returning true only when the user does not choose No.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.UI.Popups;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.InterFace;


namespace ALNOVIK.Garvilix.Common.ViewModel
{
    class ChangePasswordSampleData
    {
    }

    /// <summary>
    /// One selectable password kind: display text plus the value string stored with it.
    /// </summary>
    public class PasswordTypeItem : GarvilixBindableBase
    {
        string _passwordTypeValue = string.Empty;

        public string PasswordTypeValue
        {
            get { return _passwordTypeValue; }
            set
            {
                SetProperty(ref _passwordTypeValue, value);
            }
        }
        string _passwordTypeTxt = string.Empty;

        public string PasswordTypeTxt
        {
            get { return _passwordTypeTxt; }
            set
            {
                SetProperty(ref _passwordTypeTxt, value);
            }
        }
    }
    /// <summary>
    /// Bindable model for one password change; nAction selects which password kinds are offered.
    /// </summary>
    public class ChagePasswordItem : GarvilixBindableBase
    {
        public ChagePasswordItem(short nAction)
        {
            // For any action other than the three listed, the group stays empty and SelectIndex
            // stays at -1, so ConfirmEdit rejects the input at its first check.
            PasswordTypeGroup.Clear();
            PasswordTypeItem item;
            switch (nAction)
            {
                case (short)GarvilixUserFunctionType.UFuzEditJyPassword:
                case (short)GarvilixUserFunctionType.UFuzEditJyPasswordPhone:
                case (short)GarvilixUserFunctionType.UFuzEditPasswordPhone:
                    {
                        // The order sets the index meaning used by OnPasswordTypeChanged: index 0
                        // is 交易密码 with value "2", index 1 is 资金密码 with value "1".
                        item = new PasswordTypeItem();
                        item.PasswordTypeTxt = "交易密码";
                        item.PasswordTypeValue = "2";
                        PasswordTypeGroup.Add(item);

                        item = new PasswordTypeItem();
                        item.PasswordTypeTxt = "资金密码";
                        item.PasswordTypeValue = "1";
                        PasswordTypeGroup.Add(item);
                        this.SelectIndex = 0;
                    }
                    break;
            }
        }

        string _oldPasswordTxt = string.Empty;

        public string OldPasswordTxt
        {
            get { return _oldPasswordTxt; }
            set
            {
                SetProperty(ref _oldPasswordTxt, value);
            }
        }

        string _newPasswordTxt = string.Empty;

        public string NewPasswordTxt
        {
            get { return _newPasswordTxt; }
            set { SetProperty(ref _newPasswordTxt, value); }
        }

        string _confirmPasswordTxt = string.Empty;

        public string ConfirmPasswordTxt
        {
            get { return _confirmPasswordTxt; }
            set { SetProperty(ref _confirmPasswordTxt, value); }
        }


        /// <summary>
        /// Public backing field: replacing it directly bypasses SetProperty and sends no
        /// notification.
        /// </summary>
        public ObservableCollection<PasswordTypeItem> _passwordTypeGroup = new ObservableCollection<PasswordTypeItem>();

        public ObservableCollection<PasswordTypeItem> PasswordTypeGroup
        {
            get { return _passwordTypeGroup; }
            set { SetProperty(ref _passwordTypeGroup, value); }
        }

        /// <summary>
        /// -1 means nothing is selected yet.
        /// </summary>
        int _selectIndex = -1;

        public int SelectIndex
        {
            get { return _selectIndex; }
            set { SetProperty(ref _selectIndex, value); }
        }

        /// <summary>
        /// Clears all three entered values first, so text typed for one password kind is never
        /// carried over to another.
        /// </summary>
        public void OnPasswordTypeChanged(short nAction)
        {
            if (this.SelectIndex < 0)
            {
                return;
            }
            this.OldPasswordValue = string.Empty;
            this.NewPasswordValue = string.Empty;
            this.ConfirmPasswordValue = string.Empty;
            // Index 0 sets labels only for the three known actions; index 1 sets the fund-password
            // labels whatever nAction is.
            if (this.SelectIndex == 0)
            {
                switch (nAction)
                {
                    case (short)GarvilixUserFunctionType.UFuzEditJyPassword:
                    case (short)GarvilixUserFunctionType.UFuzEditJyPasswordPhone:
                    case (short)GarvilixUserFunctionType.UFuzEditPasswordPhone:
                        {
                            this.OldPasswordTxt = "原交易密码";
                            this.NewPasswordTxt = "新交易密码";
                            this.ConfirmPasswordTxt = "确认交易密码";
                            this.NeedOldPassword = GarvilixErroMessage.NeedOldJYPassword;
                            this.NeedNewPassword = GarvilixErroMessage.NeedNewJYPassword;
                            this.NeedConfirmPassword = GarvilixErroMessage.NeedConfirmJYPassword;
                            this.PasswordDifferent = GarvilixErroMessage.PasswordJYDifferent;
                        }
                        break;
                }
            }
            else if (this.SelectIndex == 1)
            {
                this.OldPasswordTxt = "原资金密码";
                this.NewPasswordTxt = "新资金密码";
                this.ConfirmPasswordTxt = "确认资金密码";
                this.NeedOldPassword = GarvilixErroMessage.NeedOldZJPassword;
                this.NeedNewPassword = GarvilixErroMessage.NeedNewZJPassword;
                this.NeedConfirmPassword = GarvilixErroMessage.NeedConfirmZJPassword;
                this.PasswordDifferent = GarvilixErroMessage.PasswordZJDifferent;
            }
        }

        string _oldPasswordValue = string.Empty;

        public string OldPasswordValue
        {
            get { return _oldPasswordValue; }
            set { SetProperty(ref _oldPasswordValue, value); }
        }

        string _newPasswordValue = string.Empty;

        public string NewPasswordValue
        {
            get { return _newPasswordValue; }
            set { SetProperty(ref _newPasswordValue, value); }
        }

        string _confirmPasswordValue = string.Empty;

        public string ConfirmPasswordValue
        {
            get { return _confirmPasswordValue; }
            set { SetProperty(ref _confirmPasswordValue, value); }
        }
        /// <summary>
        /// Error texts shown by ConfirmEdit. They stay empty until OnPasswordTypeChanged fills
        /// them, so a toast before that call would carry an empty message.
        /// </summary>
        public string NeedOldPassword = string.Empty;
        public string NeedNewPassword = string.Empty;
        public string NeedConfirmPassword = string.Empty;
        public string PasswordDifferent = string.Empty;
        /// <summary>
        /// Checks run in order, and the first failure shows a toast and returns false: a valid kind
        /// list, then old, new and confirm values that are not blank, then new equal to confirm.
        /// Only after all pass does the confirmation dialog appear.
        /// </summary>
        public async Task<bool> ConfirmEdit()
        {

            // Only the upper bound of SelectIndex is checked here; a nonempty group passes
            // whenever the index is below Count.
            if (this.PasswordTypeGroup == null || this.PasswordTypeGroup.Count < 1 || this.SelectIndex >= this.PasswordTypeGroup.Count)
            {
                SelberelToastMessageDialog toast = new SelberelToastMessageDialog();
                toast.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.PasswordTypeWrong);
                return false;
            }
            if (string.IsNullOrWhiteSpace(this.OldPasswordValue))
            {
                SelberelToastMessageDialog toast = new SelberelToastMessageDialog();
                toast.Show(GarvilixErroMessage.NullPhoneTitle, this.NeedOldPassword);
                return false;
            }

            if (string.IsNullOrWhiteSpace(this.NewPasswordValue))
            {
                SelberelToastMessageDialog toast = new SelberelToastMessageDialog();

                toast.Show(GarvilixErroMessage.NullPhoneTitle, this.NeedNewPassword);
                return false;
            }

            if (string.IsNullOrWhiteSpace(this.ConfirmPasswordValue))
            {
                SelberelToastMessageDialog toast = new SelberelToastMessageDialog();
                toast.Show(GarvilixErroMessage.NullPhoneTitle, this.NeedConfirmPassword);
                return false;
            }

            // Ordinal string comparison, so values that differ only in letter case or trailing
            // spaces count as different.
            if (this.NewPasswordValue != this.ConfirmPasswordValue)
            {
                SelberelToastMessageDialog toast = new SelberelToastMessageDialog();


                toast.Show(GarvilixErroMessage.NullPhoneTitle, this.PasswordDifferent);
                return false;
            }
            // 创建消息对话框并设置其内容和标题。
            var messageDialog =
                new MessageDialog(GarvilixErroMessage.ConfirmPassword, GarvilixErroMessage.NullPhoneTitle);

            // 添加命令和按钮标签。
            // 当显示对话框时，第一个命令成为“默认”按钮；
            // 按 ESC 键的效果与用户点击“取消”按钮的效果相同，
            // 因此会将第二个命令作为“取消”按钮。
            messageDialog.Commands.Add(new UICommand(GarvilixErroMessage.YesButtonName));

            messageDialog.Commands.Add(new UICommand(GarvilixErroMessage.NoButtonName));

            // 设置命令的默认按钮。
            messageDialog.DefaultCommandIndex = 0;

            // 设置取消命令的索引。
            messageDialog.CancelCommandIndex = 1;

            // 显示消息对话框并获取用户的选择。
            var command = await messageDialog.ShowAsync();

            // Escape returns the cancel command at index 1, which is the No button, so pressing
            // Escape also gives false.
            if (command.Label == GarvilixErroMessage.NoButtonName)
            {
                return false;
            }
            return true;
        }

    }
}
