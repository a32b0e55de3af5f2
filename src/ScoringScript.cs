/*
 * Rates a battle from 1 to 3 stars by averaging inverse turn count, health over 100 and the
 * fraction of enemies killed; an average of 0.65 or more gives 3, and 0.4 or more gives 2.
 */
using UnityEngine;

public class ScoringScript : MonoBehaviour
{
    public static int calculateStars(int playerHealth, int enemiesKilled, int maxEnemies, int turns)
    {
        float turnScore = 1f/turns;
        float healthScore = playerHealth/100f;
        float enemiesScore = (float)enemiesKilled/maxEnemies;

        float score = (turnScore+healthScore+enemiesScore)/3;

        int stars = 0;

        if(score >= 0.65f){
            stars = 3;
        }else if(score >= 0.4f){
            stars = 2;
        }else{
            stars = 1;
        }
        return stars;
    }
}
