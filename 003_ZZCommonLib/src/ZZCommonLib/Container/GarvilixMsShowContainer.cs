/*
 * Forwards session data to registered IMSShow views in registration order, then closes the shared
 * progress bar on the UI thread. Views join and leave through AddAnalysis and DelAnalysis.
 */
using System;
using System.Collections.Generic;

using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.UserControls;


namespace ALNOVIK.Garvilix.Common.Container
{
	public class GarvilixMsShowContainer
	{
		public void AddAnalysis(IMSShow pAnalysis)
		{
			ShowMgts.Add(pAnalysis);      
		}
		public void DelAnalysis(IMSShow pAnalysis)
		{
			ShowMgts.Remove(pAnalysis);
		}
		public void Notify()
		{
			foreach (var analysis in ShowMgts)
			{
			}
		}
		/// <summary>
		/// An exception from one view skips the remaining views, but the progress bar is still
		/// closed.
		/// </summary>
		public void OnRecvData(object sender,AsyncJySessionEventArgs e)
		{
			try
			{
				foreach(var analysis in ShowMgts)
				{
					analysis.OnRecvData(sender,e);
				}
				dispatcher.RunAsync(CoreDispatcherPriority.Normal,
					() =>
					{
						ProgressBarContainer.Instance.Close();
					});
			}
			catch (Exception e1)
			{
				string a=e1.ToString();
				dispatcher.RunAsync(CoreDispatcherPriority.Normal,
				() =>
				{
					ProgressBarContainer.Instance.Close();
				});
			}
			
		}
		
		/// <summary>
		/// Taken from Window.Current when the object is built, so it must be built on a UI thread.
		/// </summary>
		public CoreDispatcher dispatcher=Window.Current.Dispatcher;
	

	private IList<IMSShow> ShowMgts=new List<IMSShow>();
	

	}
}
