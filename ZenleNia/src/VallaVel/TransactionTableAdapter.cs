/*
 * Supplies rows for a list of transactions, reusing row views the list hands back. Each bind fills
 * the title, a points amount with a singular or plural label, the date and time formatted through
 * an IDateTimeUtil taken from the TinyIoC container, the address, and the phone or "---" when
 * there is none.
 */
using System;
using System.Collections.Generic;

using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;


using ZenleNia;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using VallaVel.Util;

namespace VallaVel
{
    public class TransactionTableAdapter : BaseAdapter<Issue>
    {
        List<Issue> issues;
        Android.App.Activity context;

        string point, points;
        /// <summary>
        /// Resolved once per adapter, when it is constructed; an IDateTimeUtil must be registered
        /// by then or Resolve throws.
        /// </summary>
        IDateTimeUtil DTUtil = TinyIoC.TinyIoCContainer.Current.Resolve<IDateTimeUtil>();

        public TransactionTableAdapter(Android.App.Activity context, List<Issue> items)
        {
            this.context = context;
            this.issues = items;

            // Both labels are read once here instead of on every bind.
            point = context.GetString(Resource.String.profile_transaction_point);
            points = context.GetString(Resource.String.profile_transaction_points);
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override Issue this[int position]
        {
            get { return issues[position]; }
        }
        public override int Count
        {
            get { return issues.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var transaction = issues[position];
            var date = transaction.GetDateTime();
            var pts = transaction.points;
            // Only the exact string "1" takes the singular label: "1" gives "1 " plus the point
            // label, while "25", "1.0" or " 1" get the plural one.
            var isOnePoint = transaction.points == "1";

            var view = convertView;
            if (view == null)
            {
                // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.TransactionTableRowView, null);
            }

            // Every field is assigned on each bind, so a recycled row never shows data from its
            // previous transaction.
            view.FindViewById<TextView>(Resource.Id.TransactionTitle).Text = transaction.name;
            view.FindViewById<TextView>(Resource.Id.TransactionPoints).Text = $"{pts} {(isOnePoint ? point : points)}";
            view.FindViewById<TextView>(Resource.Id.TransactionDate).Text = DTUtil.ConvertToDeviceShortDateFormat(date);
            view.FindViewById<TextView>(Resource.Id.TransactionTime).Text = DTUtil.ConvertToDeviceTimeFormat(date);
            view.FindViewById<TextView>(Resource.Id.TransactionAddress).Text = transaction.address;
            // A null, empty or whitespace-only phone shows as "---".
            view.FindViewById<TextView>(Resource.Id.TransactionPhone).Text = string.IsNullOrWhiteSpace(transaction.phone) ? "---" : transaction.phone;  
            return view;
        }
    }
}
