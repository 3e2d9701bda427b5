// Stand-in for the Google Mobile Ads common layer: loading an ad unit, which answers at the next frame and never fails.
using System;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public class AdClient
    {
        private bool loaded;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;

        // Marks the ad loaded and raises OnAdLoaded at the next frame, as a real request answers later.
        protected void Load()
        {
            Engine.Post(() =>
            {
                if (destroyed)
                {
                    return;
                }
                loaded = true;
                Raise(OnAdLoaded, EventArgs.Empty);
            });
        }

        // Uses the loaded ad up; false when there is none to show.
        protected bool Use()
        {
            bool had = loaded && !destroyed;
            loaded = false;
            return had;
        }

        protected void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
