using ZenleNia;

namespace VallaVel
{
    public class Scale : IScale
    {
        /// <summary>
        /// The screen's smallest width against a 320dp phone, e.g. 1.125 on a 360dp phone.
        /// </summary>
        public double GetScale()
        {
            return Android.App.Application.Context.Resources.Configuration.SmallestScreenWidthDp / 320.0;
        }
    }
}
