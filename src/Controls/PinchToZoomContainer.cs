/*
 * Wraps one child view so that a pinch scales it and a pan moves it, except on Android. Both
 * handlers share xOffset and yOffset: each gesture stores its final translation there, and the
 * next gesture builds on it. Scale stays at 1 or above, and translation is clamped between 0 and
 * minus the scaled overhang.
 */
using System;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Controls
{
    /// <summary>
    /// ピンチイン/アウトに対応したコンテナです。
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        /// <summary>
        /// 初期の拡大率
        /// </summary>
        double startScale;
        /// <summary>
        /// 現在の拡大率
        /// </summary>
        double currentScale;
        /// <summary>
        /// 水平移動済みオフセットピクセル
        /// </summary>
        double xOffset;
        /// <summary>
        /// 垂直移動済みオフセットピクセル
        /// </summary>
        double yOffset;
        /// <summary>
        /// 水平移動開始地点
        /// </summary>
        double startX;
        /// <summary>
        /// 垂直移動開始地点
        /// </summary>
        double startY;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PinchToZoomContainer()
        {
            // AndroidはImageRendererの都合によりこの処理は非対応とする
            if (Device.OS == TargetPlatform.Android)
            {
                // Returning here leaves the container with no recognizers, so the content keeps
                // its normal size and position.
                return;
            }

            // 拡大/縮小(Pinch)用のジェスチャを定義する
            var pinchGesture = new PinchGestureRecognizer();
            // 移動(Pan)用のジェスチャを定義する
            var panGesture = new PanGestureRecognizer();
            // ピンチイベント追加
            pinchGesture.PinchUpdated += OnPinchUpdated;
            // パンイベント追加
            panGesture.PanUpdated += OnPanUpdated;
            // 拡大/縮小、移動用ジェスチャをイメージビューに登録する
            GestureRecognizers.Add(pinchGesture);
            GestureRecognizers.Add(panGesture);
        }

        public void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // ジェスチャ開始
            if (e.Status == GestureStatus.Started)
            {
                // Scale increments during this pinch are weighted by the scale the pinch started
                // from.
                startScale = Content.Scale;
                // A top-left anchor makes scaling grow the content right and down, which the
                // translation math assumes.
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }

            // ジェスチャ中
            if (e.Status == GestureStatus.Running)
            {
                // For example, startScale 2 with e.Scale 1.05 adds 0.1. The field starts at 0, so
                // the floor on the next line lifts early values to 1.
                currentScale += (e.Scale - 1) * startScale;
                currentScale = Math.Max(1, currentScale);

                double renderedX = Content.X + xOffset;
                double deltaX = renderedX / Width;
                double deltaWidth = Width / (Content.Width * startScale);
                // Converts the pinch point from a fraction of the container into a fraction of the
                // scaled content, after taking the current offset into account.
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                double renderedY = Content.Y + yOffset;
                double deltaY = renderedY / Height;
                double deltaHeight = Height / (Content.Height * startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Shifts the content so that the point under the fingers stays in place as the
                // scale grows past startScale.
                double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // The range is -Width*(scale-1) to 0; for example, a width of 300 at scale 2
                // allows -300 to 0.
                Content.TranslationX = targetX.Clamp(-Content.Width * (currentScale - 1), 0);
                Content.TranslationY = targetY.Clamp(-Content.Height * (currentScale - 1), 0);

                Content.Scale = currentScale;
            }

            // ジェスチャ終了
            if (e.Status == GestureStatus.Completed)
            {
                // Stored so that the next pinch or pan starts where this one ended.
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }

        public void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // ジェスチャ開始
            if (e.StatusType == GestureStatus.Started)
            {
                // TotalX is cumulative from the start of the pan, so this starting value is
                // subtracted on every update.
                startX = e.TotalX;
                startY = e.TotalY;
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }

            // ジェスチャ中
            if (e.StatusType == GestureStatus.Running)
            {
                // This is how far the scaled content overhangs the container; at scale 1 it is 0,
                // which pins the translation to 0.
                double lengthX = (Content.Scale * Content.Width) - Content.Width;
                Content.TranslationX = Math.Min(0, Math.Max(-lengthX, xOffset + e.TotalX - startX));
                double lengthY = (Content.Scale * Content.Height) - Content.Height;
                Content.TranslationY = Math.Min(0, Math.Max(-lengthY, yOffset + e.TotalY - startY));
            }

            // ジェスチャ終了
            if (e.StatusType == GestureStatus.Completed)
            {
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }
    }
}
