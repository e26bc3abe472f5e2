/*
 * xUnit tests checking that PreviewDetails ignores null assignments to Subject and HTMLBody, and
 * that the light blue background bitmap loads from the project resources.
 */
using System.Drawing;
using PrinoVex.UIFramework;
using UIFramework.Properties;
using Xunit;

namespace UIFramework.Tests
{
    public class UIFrameworkTests
    {
        [Fact]
        public void PreviewDetails_NullAssignmentKeepsEarlierValue()
        {
            PreviewDetails details = new PreviewDetails();
            details.Subject = "Quarterly report";
            // Each null assignment follows a real value, so the asserts can tell "ignored" apart
            // from "cleared".
            details.Subject = null;
            details.HTMLBody = "<p>hi</p>";
            details.HTMLBody = null;

            Assert.Equal("Quarterly report", details.Subject);
            Assert.Equal("<p>hi</p>", details.HTMLBody);
            // From is never assigned, so it is expected to stay null.
            Assert.Null(details.From);
        }

        [Fact]
        public void LightBlueBackground_LoadsBitmapFromResources()
        {
            Bitmap background = Resources.light_blue_Background;

            Assert.NotNull(background);
            // A positive width shows that a usable image loaded, not just a non-null object.
            Assert.True(background.Width > 0);
        }
    }
}
