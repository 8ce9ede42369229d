/*
 * Holds the figures for a direct repayment form as bindable strings, fills most of them from a
 * parsed reply, and checks the amount the user enters. ReadData reads one data row from pParseData
 * and copies a column into each property whose column index the reply's key map names. The caller
 * must therefore pass the parse result before the values mean anything. RepayMoney is never filled
 * by ReadData. It is only read by CheckValue, which shows a dialog and returns false when the
 * amount is not a positive number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Container;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Data;
using Windows.Foundation;
using Windows.UI;
using ALNOVIK.Garvilix.Common.AppData;
using NotificationsExtensions;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Empty; it declares no members.
    /// </summary>
    internal class DirectRepayMoneySampleData
    {
    }

    /// <summary>
    /// The six properties are backed by the string fields below, each starting as an empty string
    /// rather than null, so a view bound before ReadData shows blanks.
    /// </summary>
    public class DirectRepayMoneyItem : GarvilixBindableBase
    {
        public string FinanceDebit
        {
            get
            {
                return this._financeDebit;
            }
            set
            {
                this.SetProperty(ref _financeDebit, value, "FinanceDebit");
            }
        }

        public string FZLXValue
        {
            get
            {
                return this._fzlxValue;
            }
            set
            {
                this.SetProperty(ref _fzlxValue, value, "FZLXValue");
            }
        }

        public string FareDebit
        {
            get
            {
                return this._fareDebit;
            }
            set
            {
                this.SetProperty(ref _fareDebit, value, "FareDebit");
            }
        }

        public string OtherDebit
        {
            get
            {
                return this._otherDebit;
            }
            set
            {
                this.SetProperty(ref _otherDebit, value, "OtherDebit");
            }
        }

        /// <summary>
        /// Filled from the column named by the key RZRQIndex, not by a key carrying this property's
        /// own name.
        /// </summary>
        public string AbleMoney
        {
            get
            {
                return this._ableMoney;
            }
            set
            {
                this.SetProperty(ref _ableMoney, value, "AbleMoney");
            }
        }

        /// <summary>
        /// ReadData never sets this; it is the value CheckValue tests.
        /// </summary>
        public string RepayMoney
        {
            get
            {
                return this._repayMoney;
            }
            set
            {
                this.SetProperty(ref _repayMoney, value, "RepayMoney");
            }
        }

        private string _financeDebit = string.Empty;
        private string _fzlxValue = string.Empty;
        private string _fareDebit = string.Empty;
        private string _otherDebit = string.Empty;
        private string _ableMoney = string.Empty;
        private string _repayMoney = string.Empty;

        /// <summary>
        /// Returns with no change on null input or when the grid has fewer than two rows. Rows come
        /// from GetGridValue split on "|", and only rowCollection[1], the second row, is read.
        /// </summary>
        public void ReadData(Net.GarvilixJYAnaParseData pParseData)
        {
            if (pParseData == null)
            {
                return;
            }
            List<string[]> rowCollection = pParseData.GetGridValue(null, "|");
            if (rowCollection == null || rowCollection.Count < 2)
            {
                return;
            }
            string[] rowData = rowCollection[1];
            string column = string.Empty;
            // Each key's value becomes an int with -1 as the fallback, so a missing or non-numeric
            // index skips that property. Example: if FinanceDebitIndex maps to "3", a row of 5
            // cells sets FinanceDebit to rowData[3], while a row of 3 cells leaves it unchanged.
            int columnIndex = -1;
            column = "FinanceDebitIndex";
            columnIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(column), -1);
            // The test also guards against a null row. A property whose column is skipped keeps
            // its earlier value rather than being cleared.
            if (columnIndex >= 0 && rowData != null && rowData.Length > columnIndex)
            {
                FinanceDebit = rowData[columnIndex];
            }
            column = "FZLXIndex";
            columnIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(column), -1);
            if (columnIndex >= 0 && rowData != null && rowData.Length > columnIndex)
            {
                FZLXValue = rowData[columnIndex];
            }
            column = "RZRQIndex";
            columnIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(column), -1);
            if (columnIndex >= 0 && rowData != null && rowData.Length > columnIndex)
            {
                AbleMoney = rowData[columnIndex];
            }
            column = "FareDebitIndex";
            columnIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(column), -1);
            if (columnIndex >= 0 && rowData != null && rowData.Length > columnIndex)
            {
                FareDebit = rowData[columnIndex];
            }
            column = "OtherDebitIndex";
            columnIndex = GarvilixConverter.StringToInt32(pParseData.GetMapValueByKey(column), -1);
            if (columnIndex >= 0 && rowData != null && rowData.Length > columnIndex)
            {
                OtherDebit = rowData[columnIndex];
            }
        }

        public async Task<bool> CheckValue()
        {
            bool bReturn = true;
            // Fails when RepayMoney is not numeric or not above zero. StringToDouble falls back to
            // 0.0, which the greater-than test rejects. Example: "12.5" passes, while "0" and "-3"
            // fail.
            if (!GarvilixCompare.CheckIsNumber(this.RepayMoney, true) || !GarvilixCompare.CheckIsGreater(GarvilixConverter.StringToDouble(this.RepayMoney, 0.0), 0.0))
            {
                // On failure the dialog is shown and bReturn becomes false. The method has no
                // await, so it finishes before it hands back its task.
                SelberelToastMessageDialog showDialog = new SelberelToastMessageDialog();
                showDialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.RepayMoneyWrong);
                bReturn = false;
            }
            return bReturn;
        }
    }
}
