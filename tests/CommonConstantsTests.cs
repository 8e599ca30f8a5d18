/*
 * Tests of the Common library's jobs as a caller uses them: site mapping, currencies, redirect URLs,
 * the password character, subscription items and the licence-check record.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Certes.AuctionIntelligence.Common;
using Certes.AuctionIntelligence.Common.Security;
using Xunit;

namespace Certes.Tests
{
	/// <summary>
	/// Each test calls the Common library as a caller would and checks its results with xunit
	/// assertions, sharing no state with the others. Site values round-trip through their strings,
	/// each site maps to a currency, redirect URLs drop null values, subscription codes describe
	/// themselves, and the licence-check record keeps every field through XML serialization.
	/// </summary>
	public class CommonConstantsTests
	{
		[Fact]
		public void SiteStringsMapBothWaysAndUnknownFallsBackToUs()
		{
			// Round-tripping every enum value catches any site whose string does not map back to
			// it.
			foreach (EbaySite site in Enum.GetValues(typeof(EbaySite)))
			{
				Assert.Equal(site, CommonConstants.ConvertToEbaySiteEnum(CommonConstants.ConvertToEbaySiteString(site)));
			}
			// The list below holds ebay.co.uk, so this differently cased spelling is not matched
			// and comes back as US, the value for strings that are not recognised.
			Assert.Equal(EbaySite.US, CommonConstants.ConvertToEbaySiteEnum("eBay.co.uk"));
			// The expected array fixes both the members and their order.
			Assert.Equal(new object[] { "ebay.com.au", "ebay.co.uk", "ebay.com", "ebaymotors.com" }, CommonConstants.GetEbaySiteList());
		}

		[Fact]
		public void EachSiteHasItsCurrency()
		{
			Assert.Equal("USD", CommonConstants.GetCurrencyForEbaySite(EbaySite.US));
			Assert.Equal("USD", CommonConstants.GetCurrencyForEbaySite(EbaySite.USMotors));
			Assert.Equal("GBP", CommonConstants.GetCurrencyForEbaySite(EbaySite.UK));
			Assert.Equal("EUR", CommonConstants.GetCurrencyForEbaySite(EbaySite.DE));
			Assert.Equal("AUD", CommonConstants.GetCurrencyForEbaySite(EbaySite.AU));
		}

		[Fact]
		public void RedirectUrlLeavesOutNullValuesOnly()
		{
			// The three nulls are left out entirely, while the empty last value still yields cV0=
			// with nothing after it, so only null, not an empty string, drops a parameter.
			Assert.Equal(CommonConstants.SERVER_REDIRECT_URL + "?rId=5&rV0=a&cV0=",
				CommonConstants.GetRedirectUrl("5", null, "a", null, null, ""));
		}

		[Fact]
		public void PasswordCharIsTheBulletOutsideWindows9x()
		{
			Assert.Equal('●', CommonConstants.TEXT_PASSWORD_CHAR);
		}

		[Fact]
		public void SkuItemDescribesItsCode()
		{
			Assert.Equal("AuctionSoftwareReview Subscription - ai1s-asr", new SkuItem("ai1s-asr").ToString());
			Assert.Equal("Standard Subscription - ai1s-3mo", new SkuItem("ai1s-3mo").ToString());
			// A custom description is accepted, and the upper-case code comes back lower-cased as
			// the id.
			Assert.Equal("ai1s-3mo", new SkuItem("AI1S-3MO", "Custom").SkuId);
		}

		[Fact]
		public void AuthenticationInfoSurvivesXmlSerialization()
		{
			DateTime expire = new DateTime(2027, 1, 31);
			// A distinct value in each field lets a swapped or lost field show up after the round
			// trip.
			AuthenticationInfo info = new AuthenticationInfo("payer", "registration", "product", "1.5", true, "valid", expire, new DateTime(2026, 12, 18));
			XmlSerializer serializer = new XmlSerializer(typeof(AuthenticationInfo));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, info);

			// The record is rebuilt from the XML text alone, so every property asserted below must
			// be written out and read back by XmlSerializer.
			AuthenticationInfo read = (AuthenticationInfo)serializer.Deserialize(new StringReader(writer.ToString()));

			Assert.Equal("payer", read.PayerId);
			Assert.Equal("registration", read.RegistrationId);
			Assert.Equal("product", read.ProductId);
			Assert.Equal("1.5", read.ProductVersion);
			Assert.True(read.Authenticated);
			Assert.Equal("valid", read.Description);
			Assert.Equal(expire, read.ExpireDate);
			Assert.Equal(new DateTime(2026, 12, 18), read.Today);
		}
	}
}
