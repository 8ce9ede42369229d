/*
 * Abstract base for stock quote items bound to views. It pairs each market value with a color
 * string: newest price, swing, ratio, total and current hands, high, low, bid, ask, open and
 * previous close. Name and code also carry colors, alongside an id, a background and a user-stock
 * flag. Values and colors are all plain strings. Most colors start as the text of white, while the
 * two text block colors and the background come from GarvilixColors. The six-argument constructor
 * writes backing fields directly; every later change goes through SetProperty with the property's
 * name.
 */
using System.Runtime.Serialization.Json;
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
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// Derives from BindableBase rather than GarvilixBindableBase, unlike the other view models in
    /// this namespace. It declares no abstract members, so a subclass only adds what it needs.
    /// </summary>
    public abstract class StockCommon : BindableBase
    {
        /// <summary>
        /// Stored as the ToString text of the color value, so it is kept and compared as a string
        /// like every other color here.
        /// </summary>
        private string _backGround = GarvilixColors.UserStockBackground.ToString();
        public string BackGround
        {
            get
            {
                return this._backGround;
            }
            set
            {
                this.SetProperty(ref _backGround, value, "BackGround");
            }
        }
        /// <summary>
        /// Backs IsUserStock, whose property is declared near the end of the class.
        /// </summary>
        private bool _bUserStock = false;
        /// <summary>
        /// Public field, not a property, so replacing it does not go through SetProperty.
        /// </summary>
        public StockUserInfo m_pStockUserInfo = new StockUserInfo();

        /// <summary>
        /// The parameterless constructor leaves this empty; only the six-argument constructor or
        /// the setter fills it.
        /// </summary>
        private string _uniqueId = string.Empty;
        public string UniqueId
        {
            get
            {
                return this._uniqueId;
            }
            set
            {
                this.SetProperty(ref _uniqueId, value, "UniqueId");
            }
        }

        private string _name = string.Empty;
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this.SetProperty(ref _name, value, "Name");
            }
        }

        /// <summary>
        /// Colors.White.ToString() yields the "#AARRGGBB" text "#FFFFFFFF", which every white
        /// default in this class holds.
        /// </summary>
        private string _nameColor = Colors.White.ToString();
        public string NameColor
        {
            get
            {
                return this._nameColor;
            }
            set
            {
                this.SetProperty(ref _nameColor, value, "NameColor");
            }
        }

        private string _code = string.Empty;
        public string Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this.SetProperty(ref _code, value, "Code");
            }
        }

        private string _codeColor = Colors.White.ToString();
        public string CodeColor
        {
            get
            {
                return this._codeColor;
            }
            set
            {
                this.SetProperty(ref _codeColor, value, "CodeColor");
            }
        }

        /// <summary>
        /// Value strings start empty and are stored exactly as given; this class does no number
        /// parsing or formatting.
        /// </summary>
        private string _newPrice = string.Empty;
        public string NewPrice
        {
            get
            {
                return this._newPrice;
            }
            set
            {
                this.SetProperty(ref _newPrice, value, "NewPrice");
            }
        }

        private string _newPriceColor = Colors.White.ToString();
        public string NewPriceColor
        {
            get
            {
                return this._newPriceColor;
            }
            set
            {
                this.SetProperty(ref _newPriceColor, value, "NewPriceColor");
            }
        }

        /// <summary>
        /// Filled by the strSwing argument of the six-argument constructor. The backing fields from
        /// here on have no underscore but work the same way as those above.
        /// </summary>
        private string capSwing = string.Empty;
        public string CapSwing
        {
            get
            {
                return this.capSwing;
            }
            set
            {
                this.SetProperty(ref capSwing, value, "CapSwing");
            }
        }

        private string capSwingColor = Colors.White.ToString();
        public string CapSwingColor
        {
            get
            {
                return this.capSwingColor;
            }
            set
            {
                this.SetProperty(ref capSwingColor, value, "CapSwingColor");
            }
        }

        /// <summary>
        /// Unlike the white defaults, this and CapRatioTextBlockColor start from GarvilixColors
        /// values. They are kept apart from CapSwingColor and CapRatioColor, so the two colors for
        /// each value can differ.
        /// </summary>
        private string capSwingTextBlockColor = GarvilixColors.UserStockCapSwingTxtColor.ToString();
        public string CapSwingTextBlockColor
        {
            get
            {
                return this.capSwingTextBlockColor;
            }
            set
            {
                this.SetProperty(ref capSwingTextBlockColor, value, "CapSwingTextBlockColor");
            }
        }

        /// <summary>
        /// Filled by the strRatio argument of the six-argument constructor.
        /// </summary>
        private string capRatio = string.Empty;
        public string CapRatio
        {
            get
            {
                return this.capRatio;
            }
            set
            {
                this.SetProperty(ref capRatio, value, "CapRatio");
            }
        }

        private string capRatioColor = Colors.White.ToString();
        public string CapRatioColor
        {
            get
            {
                return this.capRatioColor;
            }
            set
            {
                this.SetProperty(ref capRatioColor, value, "CapRatioColor");
            }
        }

        private string capRatioTextBlockColor = GarvilixColors.UserStockCapRatioTxtColor.ToString();
        public string CapRatioTextBlockColor
        {
            get
            {
                return this.capRatioTextBlockColor;
            }
            set
            {
                this.SetProperty(ref capRatioTextBlockColor, value, "CapRatioTextBlockColor");
            }
        }

        /// <summary>
        /// Total and current hands, high and low, bid and ask, and open and previous close all
        /// follow the same pattern: a value string starting empty, paired with a color string
        /// starting white.
        /// </summary>
        private string totalHand = string.Empty;
        public string TotalHand
        {
            get
            {
                return this.totalHand;
            }
            set
            {
                this.SetProperty(ref totalHand, value, "TotalHand");
            }
        }

        private string totalHandColor = Colors.White.ToString();
        public string TotalHandColor
        {
            get
            {
                return this.totalHandColor;
            }
            set
            {
                this.SetProperty(ref totalHandColor, value, "TotalHandColor");
            }
        }

        private string currentHand = string.Empty;
        public string CurrentHand
        {
            get
            {
                return this.currentHand;
            }
            set
            {
                this.SetProperty(ref currentHand, value, "CurrentHand");
            }
        }

        private string currentHandColor = Colors.White.ToString();
        public string CurrentHandColor
        {
            get
            {
                return this.currentHandColor;
            }
            set
            {
                this.SetProperty(ref currentHandColor, value, "CurrentHandColor");
            }
        }

        private string maxPrice = string.Empty;
        public string MaxPrice
        {
            get
            {
                return this.maxPrice;
            }
            set
            {
                this.SetProperty(ref maxPrice, value, "MaxPrice");
            }
        }

        private string maxPriceColor = Colors.White.ToString();
        public string MaxPriceColor
        {
            get
            {
                return this.maxPriceColor;
            }
            set
            {
                this.SetProperty(ref maxPriceColor, value, "MaxPriceColor");
            }
        }

        private string minPrice = string.Empty;
        public string MinPrice
        {
            get
            {
                return this.minPrice;
            }
            set
            {
                this.SetProperty(ref minPrice, value, "MinPrice");
            }
        }

        private string minPriceColor = Colors.White.ToString();
        public string MinPriceColor
        {
            get
            {
                return this.minPriceColor;
            }
            set
            {
                this.SetProperty(ref minPriceColor, value, "MinPriceColor");
            }
        }

        private string buyPrice = string.Empty;
        public string BuyPrice
        {
            get
            {
                return this.buyPrice;
            }
            set
            {
                this.SetProperty(ref buyPrice, value, "BuyPrice");
            }
        }

        private string buyPriceColor = Colors.White.ToString();
        public string BuyPriceColor
        {
            get
            {
                return this.buyPriceColor;
            }
            set
            {
                this.SetProperty(ref buyPriceColor, value, "BuyPriceColor");
            }
        }

        private string sellPrice = string.Empty;
        public string SellPrice
        {
            get
            {
                return this.sellPrice;
            }
            set
            {
                this.SetProperty(ref sellPrice, value, "SellPrice");
            }
        }

        private string sellPriceColor = Colors.White.ToString();
        public string SellPriceColor
        {
            get
            {
                return this.sellPriceColor;
            }
            set
            {
                this.SetProperty(ref sellPriceColor, value, "SellPriceColor");
            }
        }

        private string openPrice = string.Empty;
        public string OpenPrice
        {
            get
            {
                return this.openPrice;
            }
            set
            {
                this.SetProperty(ref openPrice, value, "OpenPrice");
            }
        }

        private string openPriceColor = Colors.White.ToString();
        public string OpenPriceColor
        {
            get
            {
                return this.openPriceColor;
            }
            set
            {
                this.SetProperty(ref openPriceColor, value, "OpenPriceColor");
            }
        }

        private string preClosePrice = string.Empty;
        public string PreClosePrice
        {
            get
            {
                return this.preClosePrice;
            }
            set
            {
                this.SetProperty(ref preClosePrice, value, "PreClosePrice");
            }
        }

        private string preClosePriceColor = Colors.White.ToString();
        public string PreClosePriceColor
        {
            get
            {
                return this.preClosePriceColor;
            }
            set
            {
                this.SetProperty(ref preClosePriceColor, value, "PreClosePriceColor");
            }
        }

        /// <summary>
        /// Backed by _bUserStock, declared near the top; it starts false.
        /// </summary>
        public bool IsUserStock
        {
            get
            {
                return this._bUserStock;
            }
            set
            {
                this.SetProperty(ref _bUserStock, value, "IsUserStock");
            }
        }

        /// <summary>
        /// Leaves every field at its initializer: empty values and default colors.
        /// </summary>
        public StockCommon()
        {

        }

        /// <summary>
        /// Copies the six values straight into backing fields, so no SetProperty call is made for
        /// them. Colors, background and the user-stock flag keep their defaults: after this call
        /// IsUserStock is false and NameColor is "#FFFFFFFF".
        /// </summary>
        public StockCommon(string uId, string strName, string strCode, string strPrice, string strSwing, string strRatio)
        {
            this._uniqueId = uId;
            this._name = strName;
            this._code = strCode;
            this._newPrice = strPrice;
            this.capSwing = strSwing;
            this.capRatio = strRatio;
        }
    }
}
