using System;
using System.Threading;
using Android.Widget;
using Android.App;
using ZenleNia.Logging;

namespace VallaVel
{
	/// <summary>
	/// Animates trailing dots on a button while an operation runs. Reset restores ReadyText.
	/// </summary>
	public class WaitingButtonBehavior
	{
		System.Timers.Timer timer;

		public String ReadyText { get; set; }
		public String WaitingText { get; set; }



		public Button Button { get; set; }
		int ellipsis;
		Activity Activity;


		public WaitingButtonBehavior ()
		{
		}

		public WaitingButtonBehavior (String readyText, String waitingText, Button button, Activity viewController)
		{
			ReadyText = readyText;
			WaitingText = waitingText;
			Button = button;
			Activity = viewController;
		}

		public void Start()
		{
			// already in a wait mode, just bail
			if (timer != null)
			{
				// Start is idempotent while a timer exists.
				return;
			}

			timer = new System.Timers.Timer();
			timer.Interval = 600;

			// this is the timer tick
			timer.Elapsed += (sender, e) => 
			{
				// Timer ticks arrive on a pool thread, so the button is only touched on the UI
				// thread.
				Activity.RunOnUiThread(() => 
				{
					// Cycle of four 600 ms ticks: one, two, then three dots appended, then back to
					// WaitingText.
					if (ellipsis++ < 3) // could be a fancy animation series, but this will do for now
					{
						Button.Text = Button.Text + ".";
					}
					else
					{
						Button.Text = WaitingText;
						ellipsis = 0;
					}
				});	
			};

			ellipsis = 0;
			timer.Start();

			// Send user feedback, even if first timer tick hasn't happened
			Activity.RunOnUiThread(() => 
				{
					Button.Text = WaitingText;
				});	
		}

		public void Stop()
		{
			if (timer == null)
			{
				return;
			}

			timer.Stop();
			// Stop leaves the current text in place; only Reset restores ReadyText.
			timer = null;
		}

		public void Reset()
		{
			Stop();
			Activity.RunOnUiThread(() => 
				{
					Button.Text = ReadyText;
				});	
		}



	}
}
