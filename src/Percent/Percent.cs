/*
 * Plain data types: a market record with store and image links, a layout orientation, and
 * lifecycle states.
 */
using UnityEngine;

namespace Percent
{
    public struct MarketData
    {
        internal int    gameId;
        internal string storeUrl;
        internal string imageUrl;
        internal string iconUrl;
    }

    public enum Mode
    {
        VERTICAL,
        HORIZONTAL
    }

    public enum State
    {
        // Internal Callbacks
        INIT,
        INIT_SUCCESS,
        LOAD_SUCCESS,
        LOAD_FAIL,
        SHOW,
        HIDE
    }
}
