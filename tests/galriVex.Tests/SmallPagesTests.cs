/*
 * Checks two small pages: each slide's timer post-back must redirect to the next slide, through a
 * loop of three pages, and the about page must show two version lines.
 */
using Xunit;

namespace galriVex.Tests
{
    public class SmallPagesTests
    {
        [Fact]
        public void EachSlideTimerMovesToTheNextSlide()
        {
            var site = new Site();
            foreach (var next in new[] { "apresentacao1.aspx", "apresentacao2.aspx", "apresentacao.aspx" })
            {
                // The first pass loads apresentacao.aspx because Url is still null. Each later
                // pass reloads the page the previous post-back ended on, so the walk goes
                // apresentacao → 1 → 2 → apresentacao.
                site.Get(site.Url == null ? "apresentacao.aspx" : site.Url.AbsolutePath.TrimStart('/'));
                // Posts back as a tick of the timer control, with an empty event argument.
                site.PostEvent("ctl00$ContentPlaceHolder1$Timer1", "");
                Assert.Equal("/" + next, site.Url.AbsolutePath);
            }
        }

        [Fact]
        public void SobreShowsBothVersions()
        {
            var site = new Site();
            site.Get("sobre.aspx");
            Assert.Contains("FrameWork Version:3.2.2A</div>", site.Html);
            Assert.Contains("WepPortal Version:4.5.33BETA</div>", site.Html);
        }
    }
}
