/*
 * Tests rules of core ZenleNia types that need no service: UPC check digits, bounding boxes and
 * map spans, honorific parsing, the card-usage time window, date parsing for transactions and
 * offers, and question flags. The constructor runs TestApp.Init before each test. The offer test
 * also calls TestApp.InitForms before it deserializes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms.Maps;
using Xunit;
using ZenleNia;

namespace Tests
{
    public class CoreRulesTests
    {
        public CoreRulesTests()
        {
            TestApp.Init();
        }

        [Fact]
        public void BarcodeCheckDigitWeighsEvenPositionsByThree()
        {
            // Weighing the digits at even zero-based indexes of 03600029145 by three gives
            // (0+6+0+2+1+5)×3 = 42; the others add 3+0+0+9+4 = 16, so the sum is 58, and 2 brings
            // it to the next multiple of ten.
            Assert.Equal(2, BarcodeUtils.CheckDigit("03600029145"));
            Assert.Equal(0, BarcodeUtils.CheckDigit("00000000000"));
            // The expected value is 40, then the input's last nine digits, then a check digit: for
            // 40123456789 the weighted digits give 29×3 + 20 = 107, so the check digit is 3.
            Assert.Equal("401234567893", BarcodeUtils.Kickback2UPC_A("1234560123456789"));
            // A non-digit character is expected to throw FormatException and not be skipped.
            Assert.Throws<FormatException>(() => BarcodeUtils.CheckDigit("12a"));
        }

        [Fact]
        public void BoundingBoxesIntersectOrGiveNull()
        {
            var a = new BoundingBox { northernlat = 41, southernlat = 39, westernlong = -85, easternlong = -81 };
            var b = new BoundingBox { northernlat = 42, southernlat = 40, westernlong = -83, easternlong = -80 };

            // The overlap takes the smaller northern edge (41), the larger southern edge (40), the
            // larger western edge (-83) and the smaller eastern edge (-81).
            var both = a.Intersection(b);

            Assert.Equal(new[] { 41.0, 40, -83, -81 }, new[] { both.northernlat, both.southernlat, both.westernlong, both.easternlong });
            // Latitudes 5 to 10 do not meet 39 to 41, so null is expected even though the
            // longitudes are the same.
            Assert.Null(a.Intersection(new BoundingBox { northernlat = 10, southernlat = 5, westernlong = -85, easternlong = -81 }));
        }

        [Fact]
        public void MapSpanBoxIsCentredAndWrapsAtTheAntimeridian()
        {
            // The span is split evenly around the center: 40 ± 2/2 gives 41 and 39, and -83 ± 4/2
            // gives -85 and -81.
            var box = new MapSpan(new Position(40, -83), 2, 4).GetBoundingBox();
            Assert.Equal(new[] { 41.0, 39, -85, -81 }, new[] { box.northernlat, box.southernlat, box.westernlong, box.easternlong });

            // From 179, two degrees east is 181, which is expected to wrap by 360 to -179, so the
            // western edge is larger than the eastern one; the comparison uses six decimal places.
            var wrapped = new MapSpan(new Position(0, 179), 2, 4).GetBoundingBox();
            Assert.Equal(177, wrapped.westernlong, 6);
            Assert.Equal(-179, wrapped.easternlong, 6);
            // A call on a null MapSpan does not throw NullReferenceException, so GetBoundingBox is
            // an extension method, and it is expected to give null.
            Assert.Null(((MapSpan)null).GetBoundingBox());
        }

        [Fact]
        public void HonorificsReadGenderAndTitle()
        {
            // The gender letter is accepted in lower case (f) and upper case (M); Matches ignores
            // the title's case and its surrounding spaces; an unknown letter such as x throws
            // ArgumentException.
            var ms = Honorific.FromString("f:Ms");
            var mr = Honorific.FromString("M:Mr");

            Assert.Equal(("Ms", Honorific.Female), (ms.Title, ms.ApiValue));
            Assert.Equal(("Mr", Honorific.Male), (mr.Title, mr.ApiValue));
            Assert.True(mr.Matches(" mr "));
            Assert.Throws<ArgumentException>(() => Honorific.FromString("x:Dr"));
        }

        [Fact]
        public void CardUsageWindowKeepsOnlyThePastDay()
        {
            // The times are relative to DateTime.Now: one hour ago is kept, 25 hours ago is too
            // old, and one hour ahead is in the future, so only one of the three remains in a
            // 24-hour window.
            var now = DateTime.Now;
            var attempts = new List<CardUsageAttempt>
            {
                new CardUsageAttempt { Date = now.AddHours(-1) },
                new CardUsageAttempt { Date = now.AddHours(-25) },
                new CardUsageAttempt { Date = now.AddHours(1) },
            };

            Assert.Single(CardUsageAttempt.AttemptsInPast(attempts, 24));
        }

        [Fact]
        public void TransactionDatesFallBackFromDateTimeToDateToMinValue()
        {
            // A date in yyyyMMdd form and a time in HHmm form give the full time; a time that does
            // not parse leaves midnight of the date; a date that does not parse gives
            // DateTime.MinValue.
            Assert.Equal(new DateTime(2024, 1, 5, 14, 30, 0), new Issue { trxdate = "20240105", trxtime = "1430" }.GetDateTime());
            Assert.Equal(new DateTime(2024, 1, 5), new Issue { trxdate = "20240105", trxtime = "2pm" }.GetDateTime());
            Assert.Equal(DateTime.MinValue, new Issue { trxdate = "Jan 5" }.GetDateTime());
            // One point gives the singular word, and 5 gives the plural.
            Assert.Equal("1 point", new Issue { points = "1" }.Points);
            Assert.Equal("5 points", new Issue { points = "5" }.Points);
        }

        [Fact]
        public void OfferDatesAndImagesFollowTheirRules()
        {
            TestApp.InitForms();
            // The JSON uses snake_case names; enabled 1 reads as true, and offered_at is a list of
            // maps from a location name to its coordinates.
            var offer = Newtonsoft.Json.JsonConvert.DeserializeObject<Offer>(
                "{\"description\":\"Coffee\",\"display_date\":\"2024-01-05\",\"end_date\":\"soon\",\"enabled\":1,\"image_url\":\"a.png\",\"trigger_id\":\"T1\"," +
                "\"offered_at\":[{\"Main St\":{\"Latitude\":40.1,\"Longitude\":-83.2}}]}");

            Assert.Equal(("Coffee", "T1", true), (offer.Description, offer.TriggerId, offer.Enabled));
            Assert.Equal(new DateTime(2024, 1, 5), offer.DisplayDate);
            // The end_date "soon" does not parse, so EndDate is DateTime.MinValue and the expiry
            // text is N/A.
            Assert.Equal(DateTime.MinValue, offer.EndDate);
            Assert.Equal("Expires: N/A", offer.ExpirationDate);
            Assert.Equal(40.1, offer.OfferedAt[0]["Main St"].Latitude);
            // A bare file name is expected back under a media base address.
            Assert.Equal("https://media.example/a.png", offer.ImageUrl);

            // Once the end date parses, the expiry is shown as month-day-year with dashes.
            offer.end_date = "2025-03-01";
            Assert.Equal("Expires: 03-01-2025", offer.ExpirationDate);
            // An empty URL or a bare folder ending in / falls back to the bundled logo, and an
            // absolute URL is kept as it is.
            foreach (var (url, expected) in new[] { ("", "card_entry_logo.png"), ("images/", "card_entry_logo.png"), ("https://x.example/b.png", "https://x.example/b.png") })
            {
                offer.ImageUrl = url;
                Assert.Equal(expected, offer.ImageUrl);
            }
            // Only 1 means enabled, so 2 is false.
            offer.enabled = 2;
            Assert.False(offer.Enabled);
        }

        [Fact]
        public void QuestionEnabledOnlyForOne()
        {
            // The string "1" is true; "2" and null are false.
            Assert.True(new Question { enabled = "1" }.Enabled);
            Assert.False(new Question { enabled = "2" }.Enabled);
            Assert.False(new Question { enabled = null }.Enabled);
            // The exception comes during the object initializer, so enabled is a property whose
            // setter parses the value, not a plain field.
            Assert.Throws<FormatException>(() => new Question { enabled = "yes" });
            // The HTML entity for a right single quote is expected back as a plain apostrophe.
            Assert.Equal("Mother's name", new Question { question = "Mother&rsquo;s name" }.question);
        }
    }
}
