/*
 * Gathers the client's fixed settings (mail and server addresses, subscription codes, config file
 * name patterns, colours and text delimiters) with helpers that map marketplace sites between the
 * EbaySite enum and host strings. Other helpers look up each site's currency through the shared
 * ResourceLoader and assemble redirect URLs. SkuItem pairs a subscription code with display text.
 * Site mapping in both directions falls back to US for anything unrecognised, so callers always
 * get a usable site.
 */
using System;
using System.IO;
using System.Text;

using Certes.Util;
using Certes.AuctionIntelligence.Common.ResX;

namespace Certes.AuctionIntelligence.Common
{
	public class CommonConstants
	{
		//Email
		public const string EMAIL_ADDRES_DEFAULT			= "info@vendor.example";
		public const string EMAIL_ADDRES_IPN_SELLER		= "ebay@vendor.example";
		public const string EMAIL_ADDRES_ABUSE				= "abuse@vendor.example";
		public const string EMAIL_ADDRES_SUPPORT			= "info@vendor.example";
		public const string SMTP_SERVER						= "mail.vendor.example";
		//Product
		public const string PRODUCT_SKU__TABLE										= "SkuTable";
		public const string PRODUCT_SKU_SUBSCRIBE									= "ai1s";
		public const string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION						= "Standard Subscription";
		public const string PRODUCT_SKU_SUBSCRIBE_3MO								= "ai1s-3mo";
		public const string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_3MO					= "3 Month Subscription";
		public const string PRODUCT_SKU_SUBSCRIBE_6MO								= "ai1s-6mo";
		public const string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_6MO					= "6 Month Subscription";
		public const string PRODUCT_SKU_SUBSCRIBE_12MO								= "ai1s-12mo";
		public const string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_12MO					= "12 Month Subscription";
		public const string PRODUCT_SKU_SUBSCRIBE_TPRWEB							= "ai1s-tprweb";
		public const string PRODUCT_SKU_SUBSCRIBE_TPRWEB_DESCRIPTION				= "TPRWeb Subscription";
		public const string PRODUCT_SKU_SUBSCRIBE_ASR								= "ai1s-asr";
		public const string PRODUCT_SKU_SUBSCRIBE_ASR_DESCRIPTION					= "AuctionSoftwareReview Subscription";
		//Product versions
	    public static Version PRODUCT_MIN_VERSION_SUBSCRIBE							= new Version(1,5,1450,0);
		//Configuration
		public const string CONFIG_FILENAME__TABLE									= "ConfigFilenameTable";
		public const string CONFIG_FILENAME__TABLE_COL_FILE							= "Filename";
		public const string CONFIG_FILENAME__TABLE_COL_VERSION						= "Version";
		public const string CONFIG_FILENAME__TABLE_COL_SCRAPERTYPE					= "ScraperType";
		public const string CONFIG_FILENAME__TABLE_COL_EBAYSITE						= "EbaySite";
		/// <summary>
		/// Each pattern has a {0} format slot; formatting it with "ebay.com" would give
		/// "AuctionScraperConfig(ebay.com).xml".
		/// </summary>
		public const string CONFIG_FILENAME_AUCTION									= "AuctionScraperConfig({0}).xml";
		public const string CONFIG_FILENAME_SEARCH									= "SearchScraperConfig({0}).xml";
		public const string CONFIG_FILENAME_BIDHISTORY								= "BidHistoryScraperConfig({0}).xml";
		public const string CONFIG_FILENAME_LOGIN									= "Login({0}).xml";
		//Server
		public const string SERVER_HOSTNAME							                = "vendor.example";
		public const string SERVER_HOSTNAME_SUBDOMAIN_WWW                           = "www.";
		/// <summary>
		/// Joining constants is folded at compile time, so these URLs can stay const; the redirect
		/// URL has no trailing slash because GetRedirectUrl appends the query string directly to
		/// it.
		/// </summary>
		public const string SERVER_BASE_URL											= "http://" + SERVER_HOSTNAME_SUBDOMAIN_WWW + SERVER_HOSTNAME + "/";
		public const string SERVER_APPLICATION_URL									= "http://" + SERVER_HOSTNAME_SUBDOMAIN_WWW + SERVER_HOSTNAME + "/AuctionIntelligence/Server/";
		public const string SERVER_REDIRECT_URL										= "http://" + SERVER_HOSTNAME_SUBDOMAIN_WWW + SERVER_HOSTNAME + "/r.aspx";
		public const string SERVER_AUTHENTICATE_URL									= "http://" + SERVER_HOSTNAME_SUBDOMAIN_WWW + SERVER_HOSTNAME + "/AuctionIntelligence/Server/security/authenticator.asmx";
		public const string SERVER_SERVICES_URL										= "http://" + SERVER_HOSTNAME_SUBDOMAIN_WWW + SERVER_HOSTNAME + "/AuctionIntelligence/Server/services.asmx";
		public const string SERVER_RESOURCES_URL									= "http://" + SERVER_HOSTNAME_SUBDOMAIN_WWW + SERVER_HOSTNAME + "/AuctionIntelligence/Server/resources/{0}";
		//Strings
		public const string COLOR_EBAY_RED											= "#ff0000";
		public const string COLOR_EBAY_BLUE											= "#000099";
		public const string COLOR_EBAY_GREEN										= "#99cc00";
		public const string COLOR_EBAY_YELLOW										= "#ffcc00";
		public const string COLOR_EBAY_LIGHT_YELLOW									= "#FFE682";
		public const string COLOR_EBAY_LIGHT_BLUE									= "#CCCCFF";
		public const string COLOR_BLACK												= "#000000";
		/// <summary>
		/// Static, not const, because Path.DirectorySeparatorChar is read at runtime; concatenating
		/// with "" turns the char into a one-character string.
		/// </summary>
		public static string FILE_DIR_SEPARATOR										= "" + Path.DirectorySeparatorChar;
		public const string URL_QUERYSTRING_START_DELIM								= "?";
		public const string URL_QUERYSTRING_PARAM_DELIM								= "&";
		public const string DQUOTE													= "\"";
		public const string TEXT_SPACER_SPACE										= " ";
		public const string TEXT_SPACER_DASH										= " - ";
		public const string CSV_SEPERATOR											= ",";
		public const string CSV_APOSTROPHE											= "'";
		public const string HTTP_DIR_SEPARATOR										= "/";
        /// <summary>
        /// Filled in by GetTextPasswordChar when the class's static fields are initialized, so the
        /// operating system check runs once per process.
        /// </summary>
        public static char  TEXT_PASSWORD_CHAR                                      = CommonConstants.GetTextPasswordChar();
		private static char GetTextPasswordChar()
		{
			OperatingSystemEx os = new OperatingSystemEx();
			
			// The round bullet is the default; only when OperatingSystemEx reports Win9x is an
			// asterisk used instead.
			char passwordChar = '●';
			if ( os.IsWin9x )
			{
				passwordChar = '*';
			}

			return passwordChar;
		}
		//SQL
		public const string SQL_SA_USERNAME											= "sa";
		public const string SQL_SA_PASSWORD											= "<SQL_SA_PASSWORD>";
		public const string SQL_DEFAULT_INSTANCE										= "AuctionI";
		public const string SQL_DEFAULT_DATABASE									= "AIData";
		/// <summary>
		/// The literal is a single backslash, the separator between a server name and a named
		/// instance such as AuctionI.
		/// </summary>
		public const string SQL_INSTANCE_SEPARATOR									= "\\";
		//Ebay
		public const string EBAY_SITE_US											= "ebay.com";
		public const string EBAY_SITE_UK											= "ebay.co.uk";
		public const string EBAY_SITE_USMOTORS										= "ebaymotors.com";
		public const string EBAY_SITE_DE											= "ebay.de";
		public const string EBAY_SITE_AU											= "ebay.com.au";
		//Static methods
		public static string ConvertToEbaySiteString( EbaySite site )
		{
			string retVal = string.Empty;
			switch( site )
			{
				case EbaySite.UK:
					retVal = EBAY_SITE_UK;
					break;
				case EbaySite.USMotors:
					retVal = EBAY_SITE_USMOTORS;
					break;
				case EbaySite.DE:
					retVal = EBAY_SITE_DE;
					break;
				case EbaySite.AU:
					retVal = EBAY_SITE_AU;
					break;
				case EbaySite.US:
				default:
					retVal = EBAY_SITE_US;
					break;
			}
			return retVal;
		}
		
		/// <summary>
		/// Reverse of ConvertToEbaySiteString, using exact, case-sensitive comparison; null, empty
		/// or differently cased input such as "eBay.co.uk" falls through to US.
		/// </summary>
		public static EbaySite ConvertToEbaySiteEnum(string site)
		{
			EbaySite retVal = EbaySite.US;
			if ( site == EBAY_SITE_US )			retVal = EbaySite.US;
			else if ( site == EBAY_SITE_UK )	retVal = EbaySite.UK;
			else if ( site == EBAY_SITE_USMOTORS )	retVal = EbaySite.USMotors;
			else if ( site == EBAY_SITE_DE )	retVal = EbaySite.DE;
			else if ( site == EBAY_SITE_AU )	retVal = EbaySite.AU;
			else retVal = EbaySite.US;
			return retVal;
		}

		/// <summary>
		/// Returns the host strings of four sites in the fixed order AU, UK, US, USMotors, each
		/// derived through ConvertToEbaySiteString so the strings match the constants.
		/// </summary>
		public static object[] GetEbaySiteList()
		{
			object[] retVal = new object[4];
			retVal[0] = ConvertToEbaySiteString( EbaySite.AU );
			retVal[1] = ConvertToEbaySiteString( EbaySite.UK );
			retVal[2] = ConvertToEbaySiteString( EbaySite.US );
			retVal[3] = ConvertToEbaySiteString( EbaySite.USMotors );
			return retVal;
		}
		/// <summary>
		/// Reads the currency text from the shared ResourceManager under keys of the form
		/// EbayCurrency.&lt;site&gt;; USMotors reuses the US key, and unknown values fall back to
		/// it. GetString uses the current UI culture and returns null when a key is missing.
		/// </summary>
		public static string GetCurrencyForEbaySite( EbaySite site)
		{
			string retVal = string.Empty;
			switch( site )
			{
				case EbaySite.UK:
					retVal = ResourceLoader.IntlResources.GetString( "EbayCurrency.UK" );
					break;
				case EbaySite.USMotors:
					retVal = ResourceLoader.IntlResources.GetString( "EbayCurrency.US" );
					break;
				case EbaySite.DE:
					retVal = ResourceLoader.IntlResources.GetString( "EbayCurrency.DE" );
					break;
				case EbaySite.AU:
					retVal = ResourceLoader.IntlResources.GetString( "EbayCurrency.AU" );
					break;
				case EbaySite.US:
				default:
					retVal = ResourceLoader.IntlResources.GetString( "EbayCurrency.US" );
					break;
			}
			return retVal;
		}
		/// <summary>
		/// rId always comes first after "?", then each non-null optional value is appended as
		/// &amp;name=value in the fixed order rC, rV0, rV1, rV2, cV0, with values inserted
		/// verbatim. Example: rId "5", rC null, rV0 "a" gives the redirect URL followed by
		/// "?rId=5&amp;rV0=a".
		/// </summary>
		public static string GetRedirectUrl( string rId, string rC, string rV0, string rV1, string rV2, string cV0 )
		{
			StringBuilder sb = new StringBuilder( CommonConstants.SERVER_REDIRECT_URL );
			sb.Append( URL_QUERYSTRING_START_DELIM );
			// rId is written even when null; appending a null string adds nothing, which leaves
			// "rId=" with an empty value.
			sb.Append("rId=" ); sb.Append( rId );
			// An empty string still adds the parameter; only null leaves it out.
			if ( rC != null )
			{
				sb.Append( URL_QUERYSTRING_PARAM_DELIM );
				sb.Append("rC=");	sb.Append( rC );
			}
			if ( rV0 != null )
			{
				sb.Append( URL_QUERYSTRING_PARAM_DELIM );
				sb.Append("rV0=");	sb.Append( rV0 );
			}
			if ( rV1 != null )
			{
				sb.Append( URL_QUERYSTRING_PARAM_DELIM );
				sb.Append("rV1=");	sb.Append( rV1 );
			}
			if ( rV2 != null )
			{
				sb.Append( URL_QUERYSTRING_PARAM_DELIM );
				sb.Append("rV2=");	sb.Append( rV2 );
			}
			if ( cV0 != null )
			{
				sb.Append( URL_QUERYSTRING_PARAM_DELIM );
				sb.Append("cV0=");	sb.Append( cV0 );
			} 
			return sb.ToString();
		}
	}
	public struct SkuItem
	{
		private string		_skuId;
		private string		_skuDescription;

		public string SkuId
		{
			// Lowercases on every read while the stored value keeps its case, so "AI1S-3MO" reads
			// back as "ai1s-3mo". A null id, including that of default(SkuItem), makes ToLower
			// throw NullReferenceException.
			get { return _skuId.ToLower(); }
			set { _skuId = value; }
		}
		public string SkuDescription
		{
			get { return _skuDescription; }
			set { _skuDescription = value; }
		}
		
		/// <summary>
		/// Only the ASR and TPRWeb codes get their own text. The plain code, a null id and anything
		/// else, including the 3-, 6- and 12-month codes, get the standard description. The switch
		/// compares the id case-sensitively, so "AI1S-ASR" also gets the standard text.
		/// </summary>
		public SkuItem( string id )
		{
			_skuId = id;
			switch( id )
			{
				case CommonConstants.PRODUCT_SKU_SUBSCRIBE_ASR:
					this._skuDescription =  CommonConstants.PRODUCT_SKU_SUBSCRIBE_ASR_DESCRIPTION;
					break;
				case CommonConstants.PRODUCT_SKU_SUBSCRIBE_TPRWEB:
					this._skuDescription =  CommonConstants.PRODUCT_SKU_SUBSCRIBE_TPRWEB_DESCRIPTION;
					break;
				case CommonConstants.PRODUCT_SKU_SUBSCRIBE:
				default:
					this._skuDescription =  CommonConstants.PRODUCT_SKU_SUBSCRIBE_DESCRIPTION;
					break;
			}
		}
		public SkuItem( string id, string description )
		{
			_skuId			= id;
			_skuDescription	= description;
		}

		/// <summary>
		/// Joins the description, a spaced dash and the lowercased id: new SkuItem("ai1s") gives
		/// "Standard Subscription - ai1s".
		/// </summary>
		public override string ToString()
		{
			return this.SkuDescription + CommonConstants.TEXT_SPACER_DASH + this.SkuId;
		}
	}
	/// <summary>
	/// The numbering is explicit, so values stored as integers keep their meaning if the members
	/// are reordered.
	/// </summary>
	public enum EbaySite
	{
		US					= 0,
		UK					= 1,
		USMotors			= 2,
		DE					= 3,
		AU					= 4
	}
}
