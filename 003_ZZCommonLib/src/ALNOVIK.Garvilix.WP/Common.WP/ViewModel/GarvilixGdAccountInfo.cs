/*
 * Maps one row of string columns onto three bindable fields, Account, AccountType and Vol. Three
 * read methods take the fields from different column positions. Any row shorter than the length a
 * method requires is ignored and leaves all three fields unchanged.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class GarvilixGdAccountInfo : GarvilixBindableBase
    {
        /// <summary>
        /// This is the minimum row length for ReadData and ReadDataExp, and ReadDataEx needs one
        /// more. Because the field is public, static and not readonly, changing it changes those
        /// checks for every instance.
        /// </summary>
        public static int ColCount = 3;
        public GarvilixGdAccountInfo()
        {
        }
        private string account = string.Empty;
        public string Account
        {
            get
            {
                return account;
            }
            set
            {
                SetProperty(ref account, value);
            }
        }
        private string accountType = string.Empty;
        public string AccountType
        {
            get
            {
                return accountType;
            }
            set
            {
                SetProperty(ref accountType, value);
            }
        }

        private string vol = string.Empty;
        public string Vol
        {
            get
            {
                return vol;
            }
            set
            {
                SetProperty(ref vol, value);
            }
        }

        public void ReadData(string[] ayData)
        {
            if (ayData == null || ayData.Length < ColCount)
            {
                return;
            }
            Account = ayData[0];
            AccountType = ayData[1];
            Vol = ayData[2];
        }
        /// <summary>
        /// Same as ReadData but with columns 0 and 1 swapped. For example, ["X","Y","Z"] gives
        /// Account Y, AccountType X, Vol Z.
        /// </summary>
        public void ReadDataExp(string[] ayData)
        {
            if (ayData == null || ayData.Length < ColCount)
            {
                return;
            }
            Account = ayData[1];
            AccountType = ayData[0];
            Vol = ayData[2];
        }
        /// <summary>
        /// Needs at least 4 columns. It reads Account from column 3, AccountType from column 0 and
        /// Vol from column 2, and never reads column 1.
        /// </summary>
        public void ReadDataEx(string[] ayData)
        {
            if (ayData == null || ayData.Length < ColCount + 1)
            {
                return;
            }
            Account = ayData[3];
            AccountType = ayData[0];
            Vol = ayData[2];
        }
    }
}
