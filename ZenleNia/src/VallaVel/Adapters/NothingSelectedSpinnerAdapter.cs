/*
 * Adds a placeholder row in front of a spinner adapter by shifting each position down by one
 * before forwarding it. Position 0 gives a null item, id -1, an inflated placeholder TextView, and
 * a blank View in the drop-down list. Every other call goes to the wrapped adapter.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace VallaVel.Adapters
{
    /// <summary>
    /// Wraps a spinner adapter with one extra row in front: position 0 shows the placeholder
    /// layout with the placeholder text, and position n shows the wrapped adapter's row n - 1.
    /// </summary>
    public class NothingSelectedSpinnerAdapter : BaseAdapter
    {
        readonly ISpinnerAdapter adapter;
        readonly int nothingSelectedLayout;
        readonly string placeHolder;
        readonly Context context;

        public NothingSelectedSpinnerAdapter(ISpinnerAdapter adapter, int nothingSelectedLayout, string placeHolder, Context context)
        {
            this.adapter = adapter;
            this.nothingSelectedLayout = nothingSelectedLayout;
            this.placeHolder = placeHolder;
            this.context = context;
        }

        public override int Count
        {
            // One extra row for the placeholder; a wrapped adapter with 3 rows gives 4.
            get { return adapter.Count + 1; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position == 0 ? null : adapter.GetItem(position - 1);
        }

        public override long GetItemId(int position)
        {
            return position == 0 ? -1 : adapter.GetItemId(position - 1);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (position == 0)
            {
                // The placeholder layout's root must be a TextView, or this cast throws.
                var view = (TextView)LayoutInflater.From(context).Inflate(nothingSelectedLayout, parent, false);
                view.Text = placeHolder;
                return view;
            }
            // A null convertView is passed, so a recycled placeholder TextView is never handed to
            // the wrapped adapter as a row to reuse.
            return adapter.GetView(position - 1, null, parent);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            // The placeholder row shows an empty View in the drop-down.
            return position == 0 ? new View(context) : adapter.GetDropDownView(position - 1, null, parent);
        }
    }
}
