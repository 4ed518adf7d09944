/*
 * Runs the results screen after a boss fight. Start schedules getScoreData two seconds in to read
 * the boss's points and the player's resource maximums; calculateScore then converts each
 * remaining resource into points, adds them to the player's score, picks a rank image and starts
 * the fanfare. Setting beginFadeIn reveals the sections one per cooldown interval, and after the
 * last one the ending or continue button appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreCalculator : MonoBehaviour
{
    /// <summary>
    /// Each of the six resources is worth at most this many points, so rankingSc runs from 0 to
    /// 1200 while no resource exceeds its maximum.
    /// </summary>
    const int maxScore= 200;

    int bossPts;

    int maxShields;
    int maxArmor;
    int maxPAmmo;
    int maxSAmmo;
    int maxMsle;
    int maxBmb;

    int shieldsSc;
    int armorSc;
    int pAmmoSc;
    int sAmmoSc;
    int msleSc;
    int bmbSc;
    int totalScore;
    /// <summary>
    /// Index of the next section to reveal; it only increases, so the reveal runs once per scene.
    /// </summary>
    int i;

    public GameObject[] sections;
    public GameObject continueBtn;
    public GameObject endingBtn;
    public Color[] colors;

    public Sprite[] rankImgs;

    public Text tbossCrdts;
    public Text tbossScore;
    public Text ttotalScore;
    public Text tshieldsPtg;
    public Text tshieldsCtr;
    public Text tarmorPtg;
    public Text tarmorCtr;
    public Text tpAmmoPtg;
    public Text tpAmmoCtr;
    public Text tsAmmoPtg;
    public Text tsAmmoCtr;
    public Text tmslePtg;
    public Text tmsleCtr;
    public Text tbmbPtg;
    public Text tbmbCtr;
    public Image rankImg;
    public float cooldown;
    public bool beginFadeIn;
    public AudioClip victoryPiece;
    public AudioClip calmPiece;
    public int scoreSnd;
    public bool[] playSnd;
    public Animator animator;

    int rankingSc;

    PlayerManager playerManager;
    MusicManager musicManager;
    AudioSource music;
    Boss boss;
    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        musicManager=FindObjectOfType<MusicManager>();
        music=musicManager.GetComponent<AudioSource>();

        Invoke("getScoreData",2);
        i=0;
    }

    private void FixedUpdate()
    {
        // Clearing the flag before fadeIn makes each set reveal exactly one section;
        // continueFadeIn sets it again after cooldown to chain the next.
        if(beginFadeIn)
        {
            beginFadeIn=false;
            fadeIn();
        }
    }

    void fadeIn()
    {
        if(sections[i].GetComponent<Text>())
        {
            sections[i].GetComponent<Text>().color = colors[i];
        }

        if(sections[i].GetComponent<Image>())
        {
            sections[i].GetComponent<Image>().color = colors[i];
        }
        
        // playSnd and colors are indexed like sections, so both need at least as many entries as
        // sections.
        if(playSnd[i])
        { musicManager.playSE("SFX",scoreSnd);}
        
        i++;

        if(i<sections.Length)
        {
            Invoke("continueFadeIn",cooldown);
        }
        else
        {
            if(isLastBoss())
            {
                endingBtn.SetActive(true);
            }
            else
            {
                continueBtn.SetActive(true);
            }

            animator.enabled=true;
        }

    }

    bool isLastBoss()
    {
        // gameType 1 ends at zone 20 or beyond, gameType 2 only at zone 24 exactly, and any other
        // game type never counts as the last boss.
        if(playerManager.gameType==1)
        {
            if (playerManager.nextZone >= 20)
            {
                return true;
            }
        }
        else if(playerManager.gameType==2)
        {
            if(playerManager.nextZone==24)
            {
                return true;
            }
            
        }
        return false;
    }


    void continueFadeIn()
    {
        beginFadeIn=true;
    }

    void getScoreData()
    {
        // If no Boss exists two seconds after Start, bossPts stays 0.
        if(FindObjectOfType<Boss>())
        {
            boss=FindObjectOfType<Boss>();
            bossPts=boss.gameObject.GetComponent<ScorePopUp>().scoreValue;
        }
        
        maxShields=playerManager.maxShields;
        maxArmor=playerManager.maxHealth;
        maxPAmmo=playerManager.maxAmmo;
        maxSAmmo=playerManager.maxSAmmo;
        maxMsle=playerManager.maxMsles;
        maxBmb=playerManager.maxBombs;
    }

    public void calculateScore()
    {
        //new text settings
        tbossCrdts.text=bossPts.ToString();
        tbossScore.text=bossPts.ToString()+" pts";

        // Integer math multiplies before dividing: 30 of 40 shields gives 30*200/40 = 150 points
        // and 30*100/40 = 75%, with any remainder truncated.
        shieldsSc=playerManager.playerShields*maxScore/maxShields;
        tshieldsPtg.text=((playerManager.playerShields*100)/maxShields).ToString("F0")+"%";
        tshieldsCtr.text="["+shieldsSc.ToString()+" pts]";

        armorSc=playerManager.playerHealth*maxScore/maxArmor;
        tarmorPtg.text=((playerManager.playerHealth*100)/maxArmor).ToString("F0")+"%";
        tarmorCtr.text="["+armorSc.ToString()+" pts]";

        pAmmoSc=playerManager.playerAmmo*maxScore/maxPAmmo;
        tpAmmoPtg.text=((playerManager.playerAmmo*100)/maxPAmmo).ToString("F0")+"%";
        tpAmmoCtr.text="["+pAmmoSc.ToString()+" pts]";

        sAmmoSc=playerManager.playerSecAmmo*maxScore/maxSAmmo;
        tsAmmoPtg.text=((playerManager.playerSecAmmo*100)/maxSAmmo).ToString("F0")+"%";
        tsAmmoCtr.text="["+sAmmoSc.ToString()+" pts]";

        msleSc=playerManager.playerMissiles*maxScore/maxMsle;
        tmslePtg.text=((playerManager.playerMissiles*100)/maxMsle).ToString("F0")+"%";
        tmsleCtr.text="["+msleSc.ToString()+" pts]";

        bmbSc=playerManager.playerBombs*maxScore/maxBmb;
        tbmbPtg.text=((playerManager.playerBombs*100)/maxBmb).ToString("F0")+"%";
        tbmbCtr.text="["+bmbSc.ToString()+" pts]";

        rankingSc=shieldsSc+armorSc+pAmmoSc+sAmmoSc+msleSc+bmbSc;
        // Only the resource points go into playerScore here; bossPts shows in the displayed total
        // but is not added by this method.
        playerManager.playerScore+=rankingSc;

        totalScore=rankingSc+bossPts;
        ttotalScore.text=totalScore.ToString()+" pts";

        setRankingImg();
        acelerateStars();
        Invoke("playVictoryFanfare",1);
    }

    void acelerateStars()
    {
        // Takes whichever ParticleSystem and ParticleSystemRenderer are found first, which need
        // not share an object when several exist.
        ParticleSystem ps = FindObjectOfType<ParticleSystem>();
        ParticleSystemRenderer psr = FindObjectOfType<ParticleSystemRenderer>();  
        var main = ps.main;
        main.simulationSpeed=5;
        psr.lengthScale=20;
    }

    void setRankingImg()
    {
        // For example, resource points of 150+200+100+120+80+200 = 850 select rank image 1.
        if(rankingSc>=950)
        {
            rankImg.sprite=rankImgs[0];
        }
        else if(rankingSc>=800)
        {
            rankImg.sprite=rankImgs[1];
        }
        else if(rankingSc>=600)
        {
            rankImg.sprite=rankImgs[2];
        }
        else if(rankingSc>=400)
        {
            rankImg.sprite=rankImgs[3];
        }
        else
        {
            rankImg.sprite=rankImgs[4];
        }
    }

    void playVictoryFanfare()
    {
        musicManager.StopMusic();
        if(isLastBoss())
        {
            music.clip=calmPiece;
        }
        else
        {
            music.clip=victoryPiece;
        }
        
        music.Play();
        music.loop=true;
    }
}
