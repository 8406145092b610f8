using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoserAnimationManager : MonoBehaviour
{

    public Animator anim;

    // 애니메이션 재생 시간
    private float curAnimLength;

    // 애니메이션 Stop
    public bool isStop;

    // 애니메이션 이름
    private string currentStateName;

    // 재생 구간 슬라이더
    public UISlider slider;

    // 속도
    public UISlider speedSlider;

    private float normalizedTime;
    private bool isSliderChange = false;




    // Use this for initialization
    void Start()
    {
        //애니메이션 이름을 Wakeup01, 컨트롤하는 Animator는 anim
        Init(anim, "Wakeup01");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(Animator animator, string name)
    {
        anim = animator;
        currentStateName = name;

        PlayAnim();
        PlayLoopAnim();
    }

    public void PlayAnim()
    {
        // 재생
        anim.Play(currentStateName, 0, 0);

        // 애니메이션 시간.
        curAnimLength = anim.GetCurrentAnimatorStateInfo(0).length;
    }

    public void PlayLoopAnim()
    {
        StartCoroutine(PlayLoop());
    }

    // 정지
    public void StopAnim()
    {
        anim.speed = 0;
    }

    // 재생 버튼
    public void OnClickPlayAndStopButton()
    {
        // isStop true means playback is paused, so this resumes at the speed the slider currently
        // shows.
        if (isStop)
        {
            anim.speed = speedSlider.value;
        }
        else
        {
            StopAnim();
        }
        isStop = !isStop;
    }

    IEnumerator PlayLoop()
    {
        while (true)
        {
            //UI에 애니메이션 실행 시간 및 구간 표시
            if (!isStop)
            {
                // Stores elapsed seconds, not a 0..1 fraction: at normalized time 0.5 of a 4 s
                // clip this is 2 s.
                normalizedTime = anim.GetCurrentAnimatorStateInfo(0).normalizedTime * curAnimLength;
                // Once elapsed time reaches the clip length, playback restarts from frame 0, so
                // the state loops whatever its own loop setting is.
                if (!AnimatorIsPlaying())
                {
                    anim.Play(currentStateName, 0, 0);
                }
                slider.value = GetSliderValue();
            }

            yield return null;
        }
    }

    // 슬라이드 바를 클릭 했을 때.
    public void OnDragChangeOn() { isSliderChange = true; }
    public void OnDragChangeOff() { isSliderChange = false; }

    // 슬라이드 바 값 변경
    public void ChangeSliderBar()
    {
        if (isSliderChange)
        {
            isStop = true;
            StopAnim();
            // The slider value is used directly as the normalized start time, and with speed 0 the
            // pose holds at that point.
            anim.Play(currentStateName, 0, slider.value);
        }
    }

    /// <summary>
    /// speedSlider 를 값 변경시, 버튼 변경시
    /// </summary>
    public void ChangeSpeed()
    {
        // 속도
        if (speedSlider.value < 0.1f)
        {
            // Writing back to the slider keeps the UI and the animator in step, so this path never
            // sets a speed below 0.1.
            speedSlider.value = 0.1f;
        }

        anim.speed = speedSlider.value;
    }

    /// <summary>
    /// 스킵 버튼 ◁
    /// </summary>
    public void PrevPlay()
    {
        // Each skip moves one tenth of the clip, clamped to 0, and leaves playback paused.
        slider.value -= 0.1f;
        if (slider.value < 0)
        {
            slider.value = 0;
        }

        // Pause
        isStop = true;
        StopAnim();
        anim.Play(currentStateName, 0, slider.value);
    }

    /// <summary>
    /// 스킵 버튼 ▷
    /// </summary>
    public void NextPlay()
    {
        slider.value += 0.1f;
        if (slider.value > 1)
        {
            slider.value = 1;
        }

        // Pause
        isStop = true;
        StopAnim();
        anim.Play(currentStateName, 0, slider.value);
    }


    // 애니메이션이 재생 구간 안에 있는지 알려주는 함수
    bool AnimatorIsPlaying()
    {
        return curAnimLength > normalizedTime;
    }

    // normalizedTime과 anim의 애니메이션 클립길이를 대조해 슬라이더 값을 알려주는 함수
    float GetSliderValue()
    {
        // Converts elapsed seconds back to the 0..1 slider range: 2 s of a 4 s clip gives 0.5.
        return normalizedTime / curAnimLength;   // normalizedTime이 클립길이와 같으면 1, 0이면 0을 반환
    }
}
