using UnityEngine;

public class Enemy : MonoBehaviour {

    public Constants.EnemyType type;
    /// <summary>
    /// The same for every type.
    /// </summary>
    public int health = 100;

    /// <summary>
    /// The enemy dies once, when its health runs out.
    /// </summary>
    public void TakeDamage(int damage)
    {
        if (health <= 0) return;
        health -= damage;
        if (health > 0) return;
        gameObject.SetActive(false);
        GameController.SharedController().EnemyKilled(type);
    }
}
