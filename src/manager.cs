/*
 * Runs a round of a four-lane arrow game: Update spawns arrows into four static lists kept in
 * spawn order and removes each list's oldest arrow once it sinks 0.6 below this object, charging
 * one power, while the four Pressed handlers grade taps against those same oldest arrows. Power is
 * capped at 5, and dropping below zero calls findejuego, which clears the lanes, keeps the best
 * score in PlayerPrefs and reports it to the Play Games leaderboard. startgame must run first,
 * since Update does nothing until start is set; it also loads the rewarded video that continuar
 * shows to resume.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using GooglePlayGames;
using GoogleMobileAds.Api;

public class manager : MonoBehaviour
{
  private RewardBasedVideoAd rewardBasedVideoAd;
public GameObject rola;
public Animator neneanim;
public GameObject nene;
public Slider powerbar;
public Slider powerbar2;
public Text scoreText;
public Transform Flechaup;
public Transform Flechadown;
public Transform FlechaLeft;
public Transform FlechaRigh;
public ParticleSystem leftParticle;
public ParticleSystem rightParticle;
public ParticleSystem upParticle;
public ParticleSystem downParticle;
public Material perfect;
public Material good;
public Material late;


/// <summary>
/// Static, so the lists are shared by every manager and outlive a scene; index 0 is the oldest live
/// arrow in each lane, which both the miss check and tap grading rely on.
/// </summary>
public static List<GameObject> leftArrows = new List<GameObject>();
public static List<GameObject> rightArrows = new List<GameObject>();
public static List<GameObject> upArrows = new List<GameObject>();
public static List<GameObject> downArrows = new List<GameObject>();
private float Timer;
private float score=0;
private float power;
/// <summary>
/// Upper bound in seconds for the random gap between spawns: starts at 5, falls 0.5 per level,
/// never below 1.
/// </summary>
private float velo;
/// <summary>
/// Score that triggers the next level; it rises by 5 each time.
/// </summary>
private int valorNivel;
private int select;
public bool start;
public GameObject menu;
public GameObject continuebutton;
public Text highscore;

void Start()
{
    neneanim= nene.GetComponent<Animator>();
    // GetFloat returns 0 when no record has been saved, so a first launch shows 0.
    highscore.text =  PlayerPrefs.GetFloat("record").ToString();
    this.rewardBasedVideoAd = RewardBasedVideoAd.Instance;
    rewardBasedVideoAd.OnAdRewarded += this.HandleOnAdRewarded;

    PlayGamesPlatform.Activate();
PlayGamesPlatform.DebugLogEnabled = true;


        if(!Social.localUser.authenticated){
            Social.localUser.Authenticate((bool succes) => {});
        }
        
        Social.ReportScore((int)PlayerPrefs.GetFloat("record"), "YOUR_LEADERBOARD_ID", (bool success) => {});
velo=5;
valorNivel =5;
score=0;
power=0;
}
void Update()
{
    if(start){
        scoreText.text = score.ToString();
        // A hit at 5 lifts power to 6, and the bars read that value before the cap below pulls it
        // back.
        powerbar.value =power/5;
        powerbar2.value = power/5;
        if(power>=5){
            power=5;
            Debug.Log("full");
        }
        // A miss at 0 power reaches -1 in the miss checks below, so the round ends on the
        // following frame.
        if(power<0){
                start =false;
              Debug.Log("gameover");
              findejuego();
        }
        // Reaching or passing the threshold levels up once, so a +2 perfect from 4 to 6 still counts.
        if(score>=valorNivel){
            Debug.Log("nivel");
            // Example: reaching 5 points sets velo to 4.5 and the next threshold to 10; after
            // eight levels velo stays at 1.
            velo -= 0.5f;
            if(velo <= 1){
                velo = 1;
            }
            valorNivel+=5;
        }

Timer-=Time.deltaTime;
    // The start check repeats because findejuego, called above, clears start during this same
    // frame.
    if(Timer <= 0 && start){
        
        select= UnityEngine.Random.Range(0, 4);
        
        switch(select)
        {
            case 0:

                    upArrows.Add(Instantiate (Flechaup.gameObject));
                    break;
            case 1: 
                downArrows.Add(Instantiate (Flechadown.gameObject));
                                    break;
            case 2:    
                 leftArrows.Add(Instantiate (FlechaLeft.gameObject));
                                    break;
            case 3:   
                 rightArrows.Add(Instantiate (FlechaRigh.gameObject));
                                    break;
        }
        // velo is a float, so the float overload gives any gap from 0 to velo; a gap near 0 spawns
        // again on the next frame.
        Timer= UnityEngine.Random.Range (0, velo);
    }
    
     // Only the lane's oldest arrow is tested, so at most one removal per lane per frame; at -0.6
     // it is already past the good window's -0.5, where a tap could no longer score.
     if(upArrows.Count>=1){
                if(upArrows[0].transform.position.y- transform.position.y <= -0.6){
                    Destroy(upArrows[0]);

                    upArrows.RemoveAt(0);
                    upParticle.GetComponent<Renderer>().material = late;
                    upParticle.Emit(1);
                    power--;
                }
         }
          if(downArrows.Count>=1){
                if(downArrows[0].transform.position.y- transform.position.y <= -0.6){
                    Destroy(downArrows[0]);
                    downArrows.RemoveAt(0);
                    downParticle.GetComponent<Renderer>().material = late;
                    downParticle.Emit(1);
                    power--;
                }
         }
           if(leftArrows.Count>=1){
                if(leftArrows[0].transform.position.y- transform.position.y <= -0.6){
                    Destroy(leftArrows[0]);
                    leftArrows.RemoveAt(0);
                    leftParticle.GetComponent<Renderer>().material = late;
                    leftParticle.Emit(1);
                    power--;
                }
         }
            if(rightArrows.Count>=1){
                if(rightArrows[0].transform.position.y- transform.position.y <=  -0.6){
                    Destroy(rightArrows[0]);
                    rightArrows.RemoveAt(0);
                    rightParticle.GetComponent<Renderer>().material = late;
                    rightParticle.Emit(1);
                    power--;
                }
         }
        }
}


/// <summary>
/// Grades a tap against the oldest left arrow only: level height gives perfect (+2 score), within
/// ±0.5 gives good (+1), and a tap outside that window does nothing and costs no power.
/// </summary>
public void LeftPressed(){

    if(leftArrows.Count < 1){
        return;
    }
    // Perfect needs the arrow level with this object's height, to within half of its 0.1 fall step,
    // since float steps never land on it exactly.
    if(Mathf.Abs(leftArrows[0].transform.position.y- transform.position.y) < 0.05f){
                
                Destroy(leftArrows[0]);
                leftArrows.RemoveAt(0);
                leftParticle.GetComponent<Renderer>().material = perfect;
                leftParticle.Emit(1);
                 power++;
                score=score+2;
                
            }
            else if(leftArrows[0].transform.position.y- transform.position.y <= 0.5){
                // Example: an offset of 0.3 passes both bounds and scores a good; -0.55 fails this
                // bound, so the tap is ignored, and at -0.6 Update removes the arrow as a miss.
                if(leftArrows[0].transform.position.y- transform.position.y >= -0.5){
                    Destroy(leftArrows[0]);
                    leftArrows.RemoveAt(0);
                    leftParticle.GetComponent<Renderer>().material = good;
                    leftParticle.Emit(1);
                    power++;
                score++;
                }
            }
     }
        /// <summary>
        /// Same grading as LeftPressed, applied to the oldest right arrow.
        /// </summary>
        public void RightPressed()
    {
         if(rightArrows.Count < 1){
             return;
         }
         if(Mathf.Abs(rightArrows[0].transform.position.y-transform.position.y) < 0.05f){
                
                Destroy(rightArrows[0]);
                rightArrows.RemoveAt(0);
                rightParticle.GetComponent<Renderer>().material = perfect;
                rightParticle.Emit(1);
                 power++;
                 score=score+2;
                
            }
            else if(rightArrows[0].transform.position.y - transform.position.y <= 0.5){
                if(rightArrows[0].transform.position.y- transform.position.y >= -0.5){
                Destroy(rightArrows[0]);
                rightArrows.RemoveAt(0);
                rightParticle.GetComponent<Renderer>().material = good;
                rightParticle.Emit(1);
                power++;
                score++;
                }
            }
     }
        /// <summary>
        /// Same grading as LeftPressed, for the up lane.
        /// </summary>
        public void UpPressed()
    {
         if(upArrows.Count < 1){
             return;
         }
         if(Mathf.Abs(upArrows[0].transform.position.y- transform.position.y) < 0.05f){
                
                Destroy(upArrows[0]);
                upArrows.RemoveAt(0);
                upParticle.GetComponent<Renderer>().material = perfect;
                upParticle.Emit(1);
                 power++;
                 score=score+2;
                
            }
            else if(upArrows[0].transform.position.y- transform.position.y <= 0.5){
                if(upArrows[0].transform.position.y- transform.position.y >= -0.5){
                    Destroy(upArrows[0]);
                    upArrows.RemoveAt(0);
                    upParticle.GetComponent<Renderer>().material = good;
                    upParticle.Emit(1);
                    power++;
                score++;
                }
            }
     }
        /// <summary>
        /// Same grading as LeftPressed, for the down lane.
        /// </summary>
        public void DownPressed()
    {
         if(downArrows.Count < 1){
             return;
         }
         if(Mathf.Abs(downArrows[0].transform.position.y- transform.position.y) < 0.05f){
                
                Destroy(downArrows[0]);
                downArrows.RemoveAt(0);
                downParticle.GetComponent<Renderer>().material = perfect;
                downParticle.Emit(1);
                 power++;
                 score=score+2;
                
            }
            else if(downArrows[0].transform.position.y- transform.position.y <= 0.5){
                if(downArrows[0].transform.position.y- transform.position.y >= -0.5){
                Destroy(downArrows[0]);
                downArrows.RemoveAt(0);
                downParticle.GetComponent<Renderer>().material = good;
                downParticle.Emit(1);
                power++;
                score++;
                }
            }
     }
     /// <summary>
     /// Shows the leaderboard only for a signed-in user; otherwise writes "error" into the score
     /// label, which Update overwrites on its next frame while a round runs.
     /// </summary>
     public void tabla(){
         if(Social.localUser.authenticated){
                    Social.ShowLeaderboardUI();
                }
                else{
                    scoreText.text = "error";
                }
     }
        /// <summary>
        /// Resets every round value findejuego leaves behind and starts loading the rewarded video
        /// so continuar can show it; start is set last, and until then Update does nothing.
        /// </summary>
        public void startgame(){
            rola.SetActive(true);
            neneanim.Play("dance", -1, 0.5f);
             RequestRewardedVideo();
            velo=5;
            valorNivel=5;
            score=0;
            power=0;
            menu.SetActive(false);
            continuebutton.SetActive(true);
            start= true;
     }
     void findejuego(){
         neneanim.Play("idle", -1, 0.5f);
         // Clearing the lists alone would leave the arrows in the scene, so every object carrying
         // one of the four tags is also destroyed, including any not tracked in a list.
         leftArrows.Clear();
         rightArrows.Clear();
         upArrows.Clear();
         downArrows.Clear();
         GameObject[] upTagged = GameObject.FindGameObjectsWithTag("up");
        for (int i = 0; i < upTagged.Length; i++)
            Destroy(upTagged[i]);
        GameObject[] downTagged = GameObject.FindGameObjectsWithTag("down");
        for (int i = 0; i < downTagged.Length; i++)
            Destroy(downTagged[i]);
            GameObject[] leftTagged = GameObject.FindGameObjectsWithTag("left");
        for (int i = 0; i < leftTagged.Length; i++)
            Destroy(leftTagged[i]);
        GameObject[] rightTagged = GameObject.FindGameObjectsWithTag("right");
        for (int i = 0; i < rightTagged.Length; i++)
            Destroy(rightTagged[i]);
        // Score is left as is for a continue; power restarts from 0, so a resumed round begins
        // with an empty bar.
        power =0;
        // A tie with the record also rewrites and re-reports it; the leaderboard receives the
        // score cut to an int.
        if(PlayerPrefs.GetFloat("record")<=score){
          PlayerPrefs.SetFloat("record", score);
          Social.ReportScore((int)PlayerPrefs.GetFloat("record"), "YOUR_LEADERBOARD_ID", (bool success) => {});
        highscore.text = PlayerPrefs.GetFloat("record").ToString();
        }
        rola.SetActive(false);
        menu.SetActive(true);
     }
     /// <summary>
     /// Shows the rewarded video; the play UI comes back and play resumes only when the reward fires,
     /// so a video closed before it leaves the menu and continue button up.
     /// </summary>
     public void continuar()
    {

        // Without a loaded ad the continue button is hidden and the menu stays, leaving only a new
        // round.
        if(rewardBasedVideoAd.IsLoaded()){
            rewardBasedVideoAd.Show();
        }
        else{
            continuebutton.SetActive(false);
        }
         
       
     }
    private void RequestRewardedVideo()
    {
        // IsLoaded in continuar tells whether this request has finished loading.
        string adUnitId ="YOUR_AD_UNIT_ID";
        this.rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }
       /// <summary>
       /// Restores the play UI and sets start without resetting score or speed, so the round carries on
       /// from where it ended.
       /// </summary>
       public void HandleOnAdRewarded(object sender, Reward args)
    {
        aftervideo();
        start = true;
    }
    /// <summary>
    /// Hides the continue button, so a round gets one continue until startgame shows it again.
    /// </summary>
    void aftervideo(){
             rola.SetActive(true);
              neneanim.Play("dance", -1, 0.5f);
            menu.SetActive(false);
            continuebutton.SetActive(false);
     }
}
