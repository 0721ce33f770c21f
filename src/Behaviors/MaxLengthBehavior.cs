using System.Linq;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Behaviors
{
    /// <summary>
    /// 最大文字数の制限動作
    /// </summary>
    class MaxLengthBehavior : Behavior<Editor>
    {
        public int MaxLength { get; set; } = 200;

        protected override void OnAttachedTo(Editor editor)
        {
            editor.TextChanged += TextChanged;
        }

        protected override void OnDetachingFrom(Editor editor)
        {
            editor.TextChanged -= TextChanged;
        }

        internal void TextChanged(object sender, TextChangedEventArgs e)
        {
            // A null new text gives a null comparison, which is false, so it falls through to the
            // trimming steps.
            if (e.NewTextValue?.Length <= MaxLength)
            {
                return;
            }
            // Restoring the previous text rejects the whole edit, including a paste, rather than
            // keeping part of it.
            if (e.OldTextValue?.Length <= MaxLength)
            {
                ((Editor)sender).Text = e.OldTextValue;
                return;
            }
            // Reached only when the old text was already too long or null; the new text is cut to
            // MaxLength, e.g. 250 characters become the first 200.
            ((Editor)sender).Text = new string(
                (e.NewTextValue ?? string.Empty).ToCharArray().Take(MaxLength).ToArray());
        }
    }
}
