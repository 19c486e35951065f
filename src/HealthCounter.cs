using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colours the first playerHealth heart images red and the rest black; zero or negative health
/// turns every heart black, and health above the heart count turns every heart red.
/// </summary>
public class HealthCounter : MonoBehaviour
{
    public int playerHealth;
    [SerializeField] private Image[] hearts;
    void Start()
    {
        UpdateHealth();
    }

    public void UpdateHealth()
    {
        for (int x = 0; x < hearts.Length; x++)
        {
            if (x < playerHealth)
            {
                hearts[x].color = Color.red;
            } else {
                hearts[x].color = Color.black;
            }
        }
    }
}
