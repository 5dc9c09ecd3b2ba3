/*
 * Shows the signed-in user's card number on a barcode view and keeps a rotate button pinned to the
 * card's lower-right corner. OnCreate sends both a tap on the card and a tap on the rotate button
 * to one handler. It also listens for changes to the card rectangle so the button can follow the
 * card.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using ZenleNia;

using VallaVel.Util;
using ZenleNia.Configuration.Settings;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;
using Android.Text.Style;
using Android.Content.Res;

namespace VallaVel
{
    [Activity(Label = "", MainLauncher = false, Icon = "@drawable/launch_icon", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CardActivity : DordeBex
    {
        private BarcodeView _barcode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.CardActivity);

            SetUpActionBar();

            _barcode = FindViewById<BarcodeView>(Resource.Id.barcode_view);
            // The card number is read from the shared user controller once, when the activity is
            // created.
            _barcode.CardNumber = Singleton<UserController>.Instance.CardnumberStripped;

            _barcode.CardImageResource = Resource.Drawable.virt_card_card_back;
            _barcode.Click += _barcode_Click;

            FindViewById<Button>(Resource.Id.RotateButton).Click += _barcode_Click;

            // The card rectangle is only known after the view lays out its card, so the button is
            // moved from this event and not from OnCreate.
            _barcode.CardRectChanged += _barcode_CardRectChanged;
        }

        private void _barcode_CardRectChanged(object sender, EventArgs e)
        {
            // Puts the rotate button's right and bottom edges at the card's, offset by the barcode
            // view's left and top position.
            int cardRight = (int)_barcode.CardRect.Right + _barcode.Left;
            int cardBottom = (int)_barcode.CardRect.Bottom + _barcode.Top;

            var rotateIcon = FindViewById<View>(Resource.Id.RotateButton);
            rotateIcon.Right = cardRight;
            rotateIcon.Bottom = cardBottom;
        }

        private void _barcode_Click(object sender, EventArgs e)
        {
            // The card tap and the rotate button both land here, and this handler only ever
            // assigns Back.
            _barcode.Side = BarcodeView.SideType.Back;
        }
    }
}
