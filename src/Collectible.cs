using UnityEngine;

/// <summary>
/// An item on the course: riding into it adds its points to the score and one to GameManager's
/// counter for its kind, then it is gone.
/// </summary>
public class Collectible : MonoBehaviour
{

    public enum Item { Cap, Coins, Shoes, Tshirts, Googles, Skateboard }

    // Read by GameManager when the timer runs out.
    public static int score = 0;

    public Item item;

    public int points = 10;

    private void OnTriggerEnter(Collider other)
    {

        score += points;

        switch (item)
        {
            case Item.Cap: GameManager.total_collection_cap++; break;
            case Item.Coins: GameManager.total_collection_coins++; break;
            case Item.Shoes: GameManager.total_collection_shoes++; break;
            case Item.Tshirts: GameManager.total_collection_tshirts++; break;
            case Item.Googles: GameManager.total_collection_googles++; break;
            case Item.Skateboard: GameManager.total_collection_skateboard++; break;
        }

        Destroy(gameObject);
    }
}
