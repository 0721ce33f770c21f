/*
 * Drives the signed-in app through my page, the registration preview and the information pages.
 * Each test checks what lands in the screen text Shown, in the local records read through the
 * DAOs, or in the URIs passed to Phone. Every test starts with SignIn and moves with Open and Tap.
 * The payment tests seed or skip the local payment record before opening my page, so the asserted
 * values can only come from the page's own load.
 */
using System.Linq;
using ALLATIX.PelsaRix.Controls;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using PelsaRix.Platform;
using Xamarin.Forms;
using Xunit;

namespace PelsaRix.Tests
{
    /// <summary>My page, the registration preview and the information pages.</summary>
    public class InformationTests : AppTest
    {
        [Fact]
        public void MyPageStoresThePaymentStateFromTheServerAndHidesTheLabelOncePaid()
        {
            SignIn();
            // The record is seeded as waiting ("2") with the QR flag off. Opening my page must
            // overwrite it with the server's paid state for the next assertion to pass.
            var payment = new NyukinDao();
            payment.UpdateItem(new NyukinModel { NyukinFlag = "2", QRDisplayedFlag = false });

            Open("マイページ");

            // Both reads must see the paid flag "1" and QRDisplayedFlag true, which were written
            // while my page opened.
            Assert.Equal(("1", true), (payment.GetItem().NyukinFlag, payment.GetItem().QRDisplayedFlag));
            Assert.Contains("入金状況: 入金済み", Shown);
            Assert.DoesNotContain("QR コードが表示されます", Shown);
            // The QR image address ends in R0001, the registrant ID that the default sign-in
            // stores.
            Assert.Contains("image http://chart.apis.google.com/chart?cht=qr&chs=190x190&chld=H|0&chl=R0001", Shown);
        }

        [Fact]
        public void AWaitingPaymentShowsTheLabelAndNoQRCode()
        {
            // Nothing is seeded here, so the asserted waiting flag "2" and the false QR flag come
            // only from what my page stored for this registrant.
            SignIn(Hanako);

            Open("マイページ");

            Assert.Equal(("2", false), (new NyukinDao().GetItem().NyukinFlag, new NyukinDao().GetItem().QRDisplayedFlag));
            Assert.Contains("入金状況: 入金待ち", Shown);
            Assert.Contains("ご入金の確認後に QR コードが表示されます。", Shown);
            // With no "chart" text anywhere, the QR image was never added, rather than just being
            // hidden.
            Assert.DoesNotContain("chart", Shown);
        }

        [Fact]
        public void ThePreviewShowsTheUserAndItsEditOpensTheRegistrationPage()
        {
            SignIn();
            Open("マイページ");
            Tap("登録内容の確認");
            Assert.Contains("MyPagePreview", Shown);
            Assert.Contains("山田 太郎", Shown);
            Assert.Contains("taro.yamada@example.com", Shown);

            Tap("登録内容の変更");

            // Editing leaves the app, so the registration page address is the last URI handed to
            // the phone.
            Assert.Equal("https://registration.example/mypage.aspx", Phone.OpenedUris.Last());
        }

        [Fact]
        public void AWebPageLoadsItsOwnUrlAndSendsAForeignLinkToTheBrowser()
        {
            SignIn();
            Open("基調講演");
            Assert.Contains("web http://conference.example/summit/keynote/index2.html", Shown);
            // The loading indicator is gone once the page's own address has loaded.
            Assert.DoesNotContain("(loading)", Shown);

            // The link is tapped inside the web view, on a host other than the page's own.
            Tap("web", "https://www.example.org/news");

            Assert.Equal("https://www.example.org/news", Phone.OpenedUris.Last());
            // The web view still shows its own address, so the foreign link opened in the browser
            // and not in place.
            Assert.Contains("web http://conference.example/summit/keynote/index2.html", Shown);
        }

        [Fact]
        public void AnAreaMapButtonOpensItsMapSearch()
        {
            SignIn();
            Open("会場周辺マップ");

            Tap("最寄りのカフェ");

            // The expected address, including its percent-encoded query, is compared verbatim.
            Assert.Equal("https://www.bing.com/mapspreview?q=%e3%82%8a%e3%82%93%e3%81%8b%e3%81%84%e7%b7%9a+%e5%8f%b0%e5%a0%b4%e9%a7%85+%e5%96%ab%e8%8c%b6%e5%ba%97&mkt=ja&FORM=HDRSC4",
                Phone.OpenedUris.Last());
        }

        [Fact]
        public void TheVenueMapIsAFloorMapToZoom()
        {
            SignIn();

            Open("会場マップ");

            Assert.Contains("Map \"会場マップ 1\"", Shown);
            Assert.Contains("image map0.png", Shown);
            // The page content is a PinchToZoomContainer that wraps the map Image, and that
            // wrapper is what lets the map zoom.
            Assert.IsType<Image>(((PinchToZoomContainer)((ContentPage)Visible).Content).Content);
        }

        [Fact]
        public void TheLunchCouponShowsItsIndicatorWhileTheImageLoads()
        {
            SignIn();
            Open("ランチクーポン");
            Assert.Contains("image http://conference.example/assets/img/summit/app/coupon.jpg", Shown);
            // SetIsLoading is driven through IImageController, so the indicator is tested without
            // a real download. It must appear and disappear with the flag.
            var coupon = ((ContentPage)Visible).FindByName<Image>("imgCoupon");

            ((IImageController)coupon).SetIsLoading(true);
            Assert.Contains("(loading)", Shown);
            ((IImageController)coupon).SetIsLoading(false);
            Assert.DoesNotContain("(loading)", Shown);
        }
    }
}
