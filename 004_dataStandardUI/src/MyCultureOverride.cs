/*
 * Runs an action with the thread's culture and UI culture both set to a copy of the culture that
 * was current when the type was first used. The previous cultures are restored afterwards, even
 * when the action throws.
 */
namespace dataStandard.UI
{
    using System;
    using System.Globalization;
    using System.Threading;

    internal class MyCultureOverride
    {
        /// <summary>
        /// Created once, with user overrides on, so later changes to the thread culture do not
        /// change it.
        /// </summary>
        internal static readonly CultureInfo CultureOverride = new CultureInfo(CultureInfo.CurrentCulture.Name, true);
        private CultureInfo prevCulture;
        private CultureInfo prevUICulture;

        private MyCultureOverride()
        {
            if (CultureOverride != null)
            {
                this.prevCulture = Thread.CurrentThread.CurrentCulture;
                this.prevUICulture = Thread.CurrentThread.CurrentUICulture;
                Thread.CurrentThread.CurrentCulture = CultureOverride;
                Thread.CurrentThread.CurrentUICulture = CultureOverride;
            }
        }

        private void Restore()
        {
            // Puts back only the values the constructor saved; if none were saved, the thread is
            // left as it is.
            if ((this.prevCulture != null) && (this.prevUICulture != null))
            {
                Thread.CurrentThread.CurrentCulture = this.prevCulture;
                Thread.CurrentThread.CurrentUICulture = this.prevUICulture;
            }
        }

        public static void Use(Action useAction)
        {
            if (useAction == null)
            {
                throw new ArgumentNullException("useAction");
            }
            var cultureOverride = new MyCultureOverride();
            try
            {
                useAction();
            }
            finally
            {
                cultureOverride.Restore();
            }
        }
    }
}
