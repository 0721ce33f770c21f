/*
 * A left-aligned label in a fixed link colour that opens its Uri string through the platform when
 * tapped. Uri is a bindable property that binds one way by default, so a view model can supply the
 * link.
 */
using System;

using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Controls
{
    /// <summary>
    /// ハイパーリンク対応ラベル
    /// </summary>
    public class HyperLinkLabel : Label
    {
        /// <summary>
        /// Uri用BindableProperty
        /// </summary>
        public static readonly BindableProperty UriProperty = BindableProperty.Create(
            propertyName: "Uri",
            returnType: typeof(string),
            declaringType: typeof(HyperLinkLabel),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((HyperLinkLabel)bindable).Uri = (string)newValue);

        /// <summary>
        /// リンク先URL
        /// </summary>
        public string Uri
        {
            get
            {
                // Reads through the bindable property, so values set by bindings and by code share
                // one store.
                return (string)GetValue(UriProperty);
            }
            set
            {
                SetValue(UriProperty, value);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HyperLinkLabel()
        {
            // 文字色を変更する
            TextColor = Color.FromHex("0000de");

            // 左寄せにする
            HorizontalOptions = LayoutOptions.Start;
            
            // タップイベント発行
            var tapGestureRecognizer = new TapGestureRecognizer();
            // Uri is read on every tap rather than captured when the handler is built, so a later
            // binding update takes effect on the next tap.
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                // A Uri that is unset or not absolute opens nothing.
                if (System.Uri.TryCreate(Uri, UriKind.Absolute, out var uri))
                    Xamarin.Forms.Device.OpenUri(uri);
            };
            // Without this the handler is never attached to the label and taps do nothing.
            GestureRecognizers.Add(tapGestureRecognizer);
        }
        
    }
}
