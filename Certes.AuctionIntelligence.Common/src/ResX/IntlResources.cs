/*
 * Empty class whose type only anchors the localized resource lookup.
 */
namespace Certes.AuctionIntelligence.Common.ResX
{
	public class IntlResources
	{
		public IntlResources()
		{
			// This constructor intentionally does nothing; it's just a 
			// placeholder for the class definition.
		}
	}
}
