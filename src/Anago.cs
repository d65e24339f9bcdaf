/*
 * Animates a sprite through numbered frames 1 to 12 on a random timer. Start picks the sprite set
 * from AnimalType and shows frame 01. Update runs one timer at a time. When that timer finishes, a
 * new random target height is chosen, but only while the game and layout states are NONE and the
 * TUTO_FIRST_GET_GOODS flag is saved. A coroutine then steps the shown frame one number at a time
 * toward that height, every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;
using EJaw.UnityTimers;

public class Anago : MonoBehaviour
{
    private SpriteRenderer sprite;

    public TYPE AnimalType;

    public enum TYPE
    {
        YELLOW,
        GOMA
    }

    public Param param = new Param();
    public class Param
    {
        public TYPE type;
        public int height = 1;
    }

    /// <summary>
    /// Clamp bounds for param.height, which is also the frame number loaded by _getFileName.
    /// </summary>
    private int MIN_ANIMATION_NUM = 1;
    private int MAX_ANIMATION_NUM = 12;

    /// <summary>
    /// Frame currently shown; the coroutine moves it one step per pass until it equals
    /// param.height.
    /// </summary>
    private int old_height;

    private float delay = 2.0f;
    private float step = 1.0f;
    readonly Timer timer = new Timer();





    /// <summary>
    /// Stops Update from starting a second timer while one is pending; OnTimerFinished clears it.
    /// </summary>
    private bool is_timer_on = false;


    // Use this for initialization
    void Start()
    {
        sprite = transform.GetComponent<SpriteRenderer>();
        param.type = AnimalType;
        sprite.sprite = Resources.Load<Sprite>(_getFileName(MIN_ANIMATION_NUM));
    }

    string _getFileName(int num)
    {
        // Two-digit frame suffix, so 7 becomes "07" and the path ends in yellow_anago07 or
        // goma_anago07.
        string n = num.ToString().PadLeft(2, '0');
        string fileName = string.Empty;
        if (param.type == TYPE.GOMA)
        {
            fileName = "Sprite/anago/goma_anago" + n;
        }
        else if (param.type == TYPE.YELLOW)
        {
            fileName = "Sprite/anago/yellow_anago" + n;
        }
        return fileName;
    }

    // Update is called once per frame
    void Update()
    {
        if (is_timer_on)
        {
            return;
        }

        _heightChangeTimer();


    }



    void _changeSize()
    {
        StartCoroutine(_changeSpriteSlowly());
    }

    IEnumerator _changeSpriteSlowly()
    {

        // Walks old_height one step per pass toward param.height and loads that frame, ending when
        // they match: from 3 to 7, frames 4, 5, 6 and 7 are shown 0.1 s apart.
        while (true)
        {
            if (old_height > param.height) { old_height--; }
            else if (old_height < param.height) { old_height++; }
            else { yield break; }

            sprite.sprite = Resources.Load<Sprite>(_getFileName(old_height));
            yield return new WaitForSeconds(0.1f);
        }

    }

    private void _heightChangeTimer()
    {
        is_timer_on = true;
        // The next height change comes after a random 0.5 to 8 seconds; step is passed as the
        // timer's second argument.
        delay = Random.Range(0.5f, 8f);
        timer.Start(delay, step);

        // 各コールバック用イベントに処理登録
        timer.Elapsed += OnTimerElapsed;
        // Handlers are added on each start and removed in OnTimerFinished, so each finish runs
        // them once.
        timer.Finished += OnTimerFinished;
    }

    private void OnTimerElapsed(float timeLeft)
    {
    }

    /// <summary>
    /// A height change is allowed only with no active game or layout state and the tutorial flag
    /// set, read with SaveWrapper's one-argument overload.
    /// </summary>
    private bool _check()
    {
        if (GameService.state != GameService.STATE.NONE)
        {
            return false;
        }

        if (GameService.layout_state != GameService.LAYOUT_STATE.NONE)
        {
            return false;
        }

        if (!SaveWrapper.getBool(KeyDefine.TUTO_FIRST_GET_GOODS))
        {
            return false;
        }

        return true;

    }

    void OnTimerFinished()
    {
        // 各コールバック用イベントに処理登録解除
        is_timer_on = false;
        // Unsubscribing happens before the check, so an early return still leaves no handlers
        // attached.
        timer.Elapsed -= OnTimerElapsed;
        timer.Finished -= OnTimerFinished;

        // When the check fails, Update starts a new timer on the next frame, so the check is
        // retried after each random delay.
        if (!_check())
        {
            return;
        }


        // The previous height is kept so the coroutine animates from the frame now on screen.
        old_height = param.height;
        // Integer Random.Range excludes its max, so n is 5 to 11 and the new height falls in h-n
        // to h+n-1 before clamping. For example, h=4 and n=6 give -2 to 9, and anything below 1
        // becomes 1.
        int n = Random.Range(5, 12);
        param.height = Random.Range(param.height - n, param.height + n);
        param.height = Mathf.Min(param.height, MAX_ANIMATION_NUM);
        param.height = Mathf.Max(param.height, MIN_ANIMATION_NUM);
        _changeSize();
    }
}
