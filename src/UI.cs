/*
 * Singleton that drives the menu, game, shop and game-over panels, the score and money text, and
 * the time scale. The scene stays paused until StartGame; GameOver pauses again and records the
 * best score. Restart reloads scene 0, and a static flag lets the shop open right after that
 * reload.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI : EaSingleton<UI>
{
    public Canvas canvas;
    public Animator cameraMotion;
    public Text scoreText;
    public Text goScoreText;
    public Text bestScoreText;
    public Image moneyIcon;
    public Button rewardButton;
    public GameObject gamePanel;
    public GameObject gamOverPanel;
    public GameObject menuPanel;
    public GameObject shopPanel;
    public string focusRendering;
    public string unFocusRendering;
    public string focusClip;
    public string unFocusClip;
    public DOTweenAnimation scoreAnimation;

    public List<Text> moneyTexts;
    public List<DOTweenAnimation> moneyAnimations;

    private int score = 0;
    /// <summary>
    /// Static so it survives the scene reload in Restart; Start reads it and then clears it.
    /// </summary>
    private static bool toggleShopOnReload;

    private void Start()
    {
        // Start runs after OnEnable, so this pause overrides OnEnable's timeScale of 1; in
        // auto-attack mode StartGame resumes at once.
        Time.timeScale = 0;
        gamePanel.gameObject.SetActive(false);
        UpdateMoney();
        EaSerializable<GameData>.instance.UpdateAudio();
        if (toggleShopOnReload)
        {
            ToggleShop(true);
            toggleShopOnReload = false;
        }

        if (PlayerController.instance.autoAttack)
        {
            StartGame();
        }


    }

    public void UpdateMoney()
    {
        moneyTexts.ForEach(mt => mt.text = EaSerializable<GameData>.instance.money.ToString());
        moneyAnimations.ForEach(m => m.DOPlay());
    }

    void OnEnable()
    {
        score = 0;
        scoreText.text = score.ToString();
        Time.timeScale = 1;
    }

    private float previousTimeScale;

    /// <summary>
    /// Opening saves the current scale and pauses; closing restores it. Calls must alternate,
    /// because two opens in a row would save 0.
    /// </summary>
    public void Setting(bool isSetting)
    {
        if (isSetting)
        {
            previousTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = previousTimeScale;
        }

        EaAudio.Play(EaAudioList.Btn);
    }

    public void StartGame()
    {
        gamePanel.gameObject.SetActive(true);
        Time.timeScale = 1;
        menuPanel.SetActive(false);
        cameraMotion.enabled = false;
        EaAudio.Play(EaAudioList.Btn);
        // Normal update mode makes the player animator follow the scaled game time.
        PlayerController.instance.view.animator.updateMode = AnimatorUpdateMode.Normal;
    }

    public void ToggleShopOnReload()
    {
        toggleShopOnReload = true;
    }

    public void ToggleShop(bool active)
    {
        EaAudio.Play(EaAudioList.Btn);
        if (active)
        {
            menuPanel.SetActive(false);
        }
        else
        {
            // Closing the shop re-equips the saved weapon and hat on the player and clears the
            // shop's selection.
            shopPanel.SetActive(false);
            PlayerController.instance.model.UpdateWeapon(EaSerializable<GameData>.instance.selectedWeapon);
            PlayerController.instance.model.UpdateOutfix(EaSerializable<GameData>.instance.selectedHat);
            EaSingleton<Shop>.instance.currentSelecting = null;
        }
        cameraMotion.SetTrigger(active ? focusClip : unFocusClip);
    }

    public void IncreaseScore()
    {
        score++;
        scoreText.text = score.ToString();
        scoreAnimation.DOPlay();
    }

    public void GameOver()
    {
        // The best score is updated before the texts, so the best-score label shows the new
        // record.
        if (score > EaSerializable<GameData>.instance.bestscore)
        {
            EaSerializable<GameData>.instance.bestscore = score;
        }

        // Reward availability is read once, when the game ends.
        rewardButton.interactable = EaMonetization.isRewardVideoAvaiable;

        Time.timeScale = 0;
        EaMonetization.Show(AdType.INTERSTITIAL);
        goScoreText.text = score.ToString();
        bestScoreText.text = EaSerializable<GameData>.instance.bestscore.ToString();

        // In auto-attack mode, a reload is started straight away; the panel is still activated on
        // the next line.
        if (PlayerController.instance.autoAttack)
        {
            Restart();
        }

        gamOverPanel.SetActive(true);
    }

    public void Revive()
    {
        EaAudio.Play(EaAudioList.Btn);
        // Runs after the reward video: hides the panel, revives the player, resumes time and
        // clears ShowingVideo so Restart works again.
        EaMonetization.ShowRewardVideo(() =>
        {
            gamOverPanel.SetActive(false);
            PlayerController.instance.Revive();
            Time.timeScale = 1;
            EaMonetization.ShowingVideo = false;
        });
    }

    public void Restart()
    {
        // Ignored while a video is showing.
        if (EaMonetization.ShowingVideo) return;
        EaAudio.Play(EaAudioList.Btn);
        // Pooled objects are disabled before scene 0 is loaded.
        EaPool.DisableAll();
        SceneManager.LoadScene(0);
    }
}
