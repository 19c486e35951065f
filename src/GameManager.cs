/*
 * Runs the menus, HUD, music and sound effects, and other scripts call it for damage, alerts,
 * firing, the door and the end screens. The scene opens paused with the start menu and menu music,
 * and StartButton unpauses the game and shows the health and timer HUD. The game over and mission
 * complete screens pause it again by setting timeScale to 0. Damage lowers the health on the
 * health HUD's HealthCounter and redraws the hearts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject startMenu;
    public GameObject controlsMenu;
    public GameObject healthSystem;
    public GameObject timerUI;
    public GameObject gameOverScreen;
    public GameObject missionCompleteScreen;
    public AudioSource gameMenu;
    public AudioSource gameMusic;
    public AudioSource gameOverAudio;
    public AudioSource victoryMusic;
    public AudioSource attackSFX;
    public AudioSource doorSFX;
    public AudioSource alertSFX;
    public AudioSource bulletFireSFX;
    private HealthCounter heartControl;
    private DamageController damage;

    private static GameManager _instance;
    /// <summary>
    /// Returns the GameManager whose Awake ran last; if there is none, creates a GameObject named
    /// GameManager and adds one, and that component's Awake fills _instance before it is returned.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("GameManager");
                go.AddComponent<GameManager>();
                }
            return _instance;
        }
        }
    private void Awake(){
        _instance = this;
    }
    void Start()
    {
        // A time scale of zero freezes deltaTime-scaled motion, WaitForSeconds coroutines and
        // Invoke until StartButton sets it back to 1.
        Time.timeScale = 0f;
        startMenu.SetActive(true);
        controlsMenu.SetActive(false);
        healthSystem.SetActive(false);
        timerUI.SetActive(false);
        gameOverScreen.SetActive(false);
        missionCompleteScreen.SetActive(false);
        gameMenu.Play();
        
    }
    public void StartButton(){
        Time.timeScale = 1f;
        startMenu.SetActive(false);
        healthSystem.SetActive(true);
        timerUI.SetActive(true);
        gameMenu.Stop();
        gameMusic.Play();
    }
    public void Controls(){
        startMenu.SetActive(false);
        controlsMenu.SetActive(true);
    }
    public void Back(){
        controlsMenu.SetActive(false);
        startMenu.SetActive(true);
    }
    public void Damage(DamageController bullet){
        // The bullet that reached the player, and the hearts on the health HUD.
        damage = bullet;
        heartControl = healthSystem.GetComponent<HealthCounter>();
        // For example, with playerHealth 3 and bulletDamage 1 the health becomes 2, and
        // UpdateHealth then colours two hearts red.
        heartControl.playerHealth = heartControl.playerHealth - damage.bulletDamage;
        heartControl.UpdateHealth();
    }
    public void GameOverScreen(){
        Time.timeScale = 0f;
        healthSystem.SetActive(false);
        timerUI.SetActive(false);
        gameOverScreen.SetActive(true);
        gameMusic.Stop();
        gameOverAudio.Play();
    }
    public void MissionCompleteScreen(){
        Time.timeScale = 0f;
        healthSystem.SetActive(false);
        timerUI.SetActive(false);
        missionCompleteScreen.SetActive(true);
        gameMusic.Stop();
        victoryMusic.Play();
    }
    public void Restart(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void ExitGame(){
        Application.Quit();
    }
    public void PlayerAttack(){
        attackSFX.Play();
    }
    public void DoorOpen(){
        doorSFX.Play();
    }
    public void EnemyAlert(){
        alertSFX.Play();
    }
    public void BulletFire(){
        bulletFireSFX.Play();
    }
}
