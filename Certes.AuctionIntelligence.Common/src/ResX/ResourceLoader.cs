/*
 * Holds one shared ResourceManager built from the IntlResources type, so localized strings load
 * from resources named after that type's full name and assembly, and a second over the resources
 * named ResX.Resources in the same assembly, which hold the toolbar images and button ids.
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
		private static ResourceManager	_resources = new ResourceManager(typeof(IntlResources).Namespace + ".Resources", typeof(IntlResources).Assembly);
		public static ResourceManager	Resources
		{
			get { return _resources; }
		}

		public ResourceLoader()
		{
			// This constructor intentionally does nothing; it's just a 
			// placeholder for the class definition.
		}
	}
}
