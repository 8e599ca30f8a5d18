/*
 * Carries the result of a licence check as a plain record that XmlSerializer can write and read:
 * each public field maps to an XML element, and the empty constructor lets deserialization create
 * the object before it fills the fields.
 */
using System;
using System.Xml.Serialization;

namespace Certes.AuctionIntelligence.Common.Security
{
	[Serializable]
	public class AuthenticationInfo
	{
		[XmlElement()]
		public string	PayerId = null;
		[XmlElement()]
		public string	RegistrationId = null;
		[XmlElement()]
		public string	ProductId = null;
		[XmlElement()]
		public string	ProductVersion = null;
		[XmlElement()]
		public bool		Authenticated = false;
		[XmlElement()]
		public string	Description = null;
		[XmlElement()]
		public DateTime	ExpireDate = DateTime.MinValue;
		/// <summary>
		/// Defaults to the local clock at construction; the eight-argument constructor overwrites
		/// it with the supplied value.
		/// </summary>
		[XmlElement()]
		public DateTime	Today = DateTime.Now;

		public AuthenticationInfo(string payerId, string registrationId, string productId, string productVersion, bool authenticated, string description, DateTime expire, DateTime today)
		{
			this.PayerId	= payerId;
			this.RegistrationId	= registrationId;
			this.ProductId	= productId;
			this.ProductVersion	= productVersion;
			this.Authenticated = authenticated;
			this.Description = description;
			this.ExpireDate	= expire;
			this.Today = today;
		}
		public AuthenticationInfo()
		{
		}
	}
}
