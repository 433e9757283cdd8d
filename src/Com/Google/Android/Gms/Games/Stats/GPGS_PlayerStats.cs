/*
 * Declares read-only player statistics, a Stats service whose loadPlayerStats takes a
 * GoogleApiClient and a bool and returns a pending result, and a result type that adds
 * getPlayerStats to the Status it inherits from Result.
 */
using Com.Google.Android.Gms.Common.Api;
using System.Runtime.CompilerServices;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
        float getAverageSessionLength();
        
        float getChurnProbability();
        
        int getDaysSinceLastPlayed();
        
        int getNumberOfPurchases();
        
        int getNumberOfSessions();
        
        float getSessionPercentile();

        float getSpendPercentile();
        
        float getSpendProbability();
        
        float getHighSpenderProbability();
        
        float getTotalSpendNext28Days();
    }

    public interface Stats
    {
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
