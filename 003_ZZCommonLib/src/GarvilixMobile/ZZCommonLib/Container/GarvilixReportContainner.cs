/*
 * Container whose data manager is a GarvilixReport built with this container's hash code, with
 * GetPacket called immediately.
 */
using ALNOVIK.Garvilix.Common.StockData;

namespace ALNOVIK.Garvilix.Common.Container
{
	public class GarvilixReportContainner: GarvilixAnalysisContainer
	{
		protected override void InitDataMgt()
		{
			DataMgt=new GarvilixReport(GetHashCode());
			DataMgt.GetPacket();
		}

		protected override void InitShowMgt()
		{
			base.InitShowMgt();
		}
	}
}
