/*
 * EditText that shows errors through its own drawable state and an OnError event instead of the
 * platform's error popup. Setting a non-null Error marks the field errored, refreshes the drawable
 * state so selectors using state_errored apply, clears the platform error, and raises OnError.
 * Setting null clears the errored state without raising the event.
 */
using Android.Text;
using Java.Lang;
using Android.Graphics.Drawables;

namespace VallaVel
{
    using System;

    using Android.Content;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    public class TextField : EditText
    {
        private bool isErrored;
        private string error;

        /// <summary>
        /// Holds the custom state attribute that is merged into the drawable state while the field
        /// is errored.
        /// </summary>
        private readonly int[] STATE_ERRORED = { Resource.Attribute.state_errored };

        public TextField(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize();
        }

        public TextField(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner)
        {
            this.Initialize();
        }

        private void Initialize()
        {

        }

        protected override int[] OnCreateDrawableState(int extraSpace)
        {
            // Asking for one extra slot leaves room for MergeDrawableStates to add state_errored.
            var state = base.OnCreateDrawableState(extraSpace + 1);

            if (this.isErrored)
            {
                View.MergeDrawableStates(state, this.STATE_ERRORED);
            }

            return state;
        }

        public delegate void ErrorHandler(TextFieldErrorEventArgs e);

        public event ErrorHandler OnError;

        public bool IsErrored
        {
            get
            {
                return this.isErrored;
            }

            set
            {
                this.isErrored = value;
                // Refreshing makes Android call OnCreateDrawableState again, so backgrounds react
                // immediately.
                RefreshDrawableState();
            }
        }

        public string Error
        {
            get
            {
                return this.error;
            }

            set
            {
                SetError(value);
            }
        }

        public void SetError(string error)
        {
            this.error = error;
            this.IsErrored = error != null;

            if (this.isErrored)
            {
                // Passes null to the platform error setter so the field shows no error text of its
                // own.
                base.SetError((string)null, null);
                this.processError(new TextFieldErrorEventArgs(error));
            }
        }

        /// <summary>
        /// Does not call the base method, so no platform error text or icon is applied. It also
        /// removes all compound drawables from the field.
        /// </summary>
        public override void SetError(ICharSequence error, Drawable icon)
        {
            this.SetCompoundDrawables(null, null, null, null);
        }

        /// <summary>
        /// Virtual so subclasses can handle the error before or instead of the OnError subscribers.
        /// </summary>
        protected virtual void processError(TextFieldErrorEventArgs e)
        {
            if (this.OnError != null)
            {
                this.OnError(e);
            }
        }
    }

    public class TextFieldErrorEventArgs : EventArgs
    {
        private readonly string error;

        public TextFieldErrorEventArgs(string error)
        {
            this.error = error;
        }

        public string Error
        {
            get
            {
                return this.error;
            }
        }
    }
}
