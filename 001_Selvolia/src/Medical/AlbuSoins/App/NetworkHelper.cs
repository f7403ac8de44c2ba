/*
 * Supplies the server base address, taken from an environment variable with a fallback, and counts
 * how many fixed-size request batches a collection needs.
 */
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class NetworkHelper
    {
		public static String GetServerAddress() {
			String serverAddress = Environment.GetEnvironmentVariable("ALBUSOINS_SERVER_URL") ?? "https://server.example";
			serverAddress += "/v4.0.8/";
			return serverAddress;
		}

		public static int GetNumberOfRequests(IEnumerable<object> _allObjects, int _entitiesPerRequest) {
            // This is ceiling division: 250 items at 100 per request give 2 + 1 = 3.
            return _allObjects.Count() / _entitiesPerRequest + (_allObjects.Count() % _entitiesPerRequest > 0 ? 1 : 0);
        }
    }
}
