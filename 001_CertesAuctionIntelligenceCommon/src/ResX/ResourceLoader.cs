/*
 * Holds one shared ResourceManager built from the IntlResources type, so localized strings load
 * from resources named after that type's full name and assembly.
 */
using System.Resources;

namespace Certes.AuctionIntelligence.Common.ResX
{
	public class ResourceLoader
	{
		private static ResourceManager	_intlResources = new ResourceManager(typeof(IntlResources));
		public static ResourceManager	IntlResources
		{
			get { return _intlResources; }
		}

		public ResourceLoader()
		{
			// This constructor intentionally does nothing; it's just a 
			// placeholder for the class definition.
		}
	}
}
