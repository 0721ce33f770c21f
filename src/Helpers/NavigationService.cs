/*
 * Wraps the four navigation calls behind one static flag, so a push or pop requested while another
 * is still awaited is dropped instead of running alongside it.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Helpers
{
    public static class NavigationService
    {
        /// <summary>
        /// Shared by all four methods and every INavigation passed in, so a pending modal push also
        /// blocks an ordinary pop on another stack.
        /// </summary>
        private static bool navigating;

        public static async Task PushAsync(
            INavigation navigation, Page page, bool animate = true)
        {
            // A dropped call returns a completed task, and the caller gets no sign that no
            // navigation happened.
            if (navigating)
                return;
            navigating = true;
            await navigation.PushAsync(page, animate);
            // Cleared only after the awaited navigation task completes, so overlapping requests
            // stay blocked until then.
            navigating = false;
        }

        public static async Task PushModalAsync(
            INavigation navigation, Page page, bool animate = true)
        {
            if (navigating)
                return;
            navigating = true;
            await navigation.PushModalAsync(page, animate);
            navigating = false;
        }

        public static async Task PopAsync(INavigation navigation)
        {
            if (navigating)
                return;
            navigating = true;
            await navigation.PopAsync();
            navigating = false;
        }

        public static async Task PopToRootAsync(INavigation navigation)
        {
            if (navigating)
                return;
            navigating = true;
            await navigation.PopToRootAsync();
            navigating = false;
        }
    }
}
