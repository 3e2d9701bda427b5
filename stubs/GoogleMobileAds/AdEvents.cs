// Stand-in for the Google Mobile Ads common layer: the shared helper that raises ad events and finishes loads.
using System;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal static class AdEvents
    {
        // Raises an ad event if anyone listens.
        internal static void Raise<T>(EventHandler<T> handler, object sender, T args)
        {
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        // Runs a load's completion at the next frame, as a real ad request answers later.
        internal static void Later(Action action)
        {
            Engine.Post(action);
        }
    }
}
