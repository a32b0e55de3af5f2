/*
 * Read-only view of one player's statistics: session counts and lengths, days since last play, and
 * purchases. It also gives estimated churn and spending probabilities, percentiles and projected
 * spend.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;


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


}
