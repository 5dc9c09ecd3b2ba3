// Stand-in for the ZXing.Net.Mobile.Forms package (not served here), its cross-platform view:
// the barcode is encoded through ZXing.Net and the result kept in Matrix for the screen to show.
using Xamarin.Forms;
using ZXing;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
	public class ZXingBarcodeImageView : Image
	{
		public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE, propertyChanged: Encode);
		public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView), null, propertyChanged: Encode);
		public static readonly BindableProperty BarcodeOptionsProperty = BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), null, propertyChanged: Encode);

		public BarcodeFormat BarcodeFormat { get { return (BarcodeFormat)GetValue(BarcodeFormatProperty); } set { SetValue(BarcodeFormatProperty, value); } }
		public string BarcodeValue { get { return (string)GetValue(BarcodeValueProperty); } set { SetValue(BarcodeValueProperty, value); } }
		public EncodingOptions BarcodeOptions { get { return (EncodingOptions)GetValue(BarcodeOptionsProperty); } set { SetValue(BarcodeOptionsProperty, value); } }

		/// <summary>The drawn barcode; null while there is no value.</summary>
		public BitMatrix Matrix { get; private set; }

		static void Encode(BindableObject bindable, object oldValue, object newValue)
		{
			var view = (ZXingBarcodeImageView)bindable;
			var options = view.BarcodeOptions ?? new EncodingOptions();
			view.Matrix = string.IsNullOrEmpty(view.BarcodeValue) ? null
				: new MultiFormatWriter().encode(view.BarcodeValue, view.BarcodeFormat, options.Width, options.Height, options.Hints);
		}
	}
}
