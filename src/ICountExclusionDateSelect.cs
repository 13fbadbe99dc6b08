/*
 * Contract for marking, unmarking and querying single dates as excluded, one date per call.
 */
using System;


namespace MelriTix
{
    interface ICountExclusionDateSelect
    {
        int mSetExclusionDate(DateTime dtDate);

        int mResetExclusionDate(DateTime dtDate);

        bool mGetIsExclusionDate(DateTime dtDate);
    }
}
