// Stands in for Soomla Highway (Soomla.Highway): the sync server; there is none, so no sync ever starts or finishes.
using System;
using System.Collections.Generic;

namespace Soomla.Highway
{
	public static class HighwayEvents
	{
		public static Action<IList<string>> OnMetaDataSyncFinished = delegate { };
		public static Action OnStateSyncStarted = delegate { };
		public static Action<IList<string>, IList<string>> OnStateSyncFinished = delegate { };
	}
}
