using UnityEngine;

/// <summary>
/// The player's animal. Its trigger tells which enemy is in reach.
/// </summary>
public class Player : MonoBehaviour {

    private Enemy enemyInReach;

    public void Attack()
    {
        if (enemyInReach != null) enemyInReach.TakeDamage(Controller.GetStrength());
    }

    void OnTriggerEnter(Collider other)
    {
        Enemy enemy = other.GetComponent<Enemy>();
        if (enemy != null) enemyInReach = enemy;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Enemy>() == enemyInReach) enemyInReach = null;
    }
}
