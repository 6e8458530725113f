/*
 * Counts from startTime toward finalTime, up or down depending on which is larger, and shows the
 * value in timeText. Reaching finalTime stops the timer and invokes onTimeEnd. Each reading is
 * derived from start, the accumulated pauseDuration and, once stopped, stop; a stop of 0 means not
 * stopped yet. OnEnable runs initTimer and, with startWithEnable, startTimer.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCTimerNumberAnim : MonoBehaviour {
    public float startTime;
    public float finalTime;

    private float start;
    private float pauseStart;
    private float stop;
    private float pauseDuration;
    private bool timerRun;
    private bool pause;

    public Text timeText;
    public string formatString;
    public bool floatToFloor;
    public bool startWithEnable;

    public DCAction onTimeEnd;

    void Awake(){
        if(timeText==null)timeText=gameObject.GetComponent<Text>();
    }
    void OnEnable(){
        initTimer();
        if(startWithEnable){
            startTimer();
        }
    }

    /// <summary>
    /// E.g. startTime 10, finalTime 0, started at 5 and read at 8 with no pause gives 10 - 3 = 7. A
    /// pause still in progress also subtracts the time since pauseStart.
    /// </summary>
    public float getCurrentTime(){
        if(timerRun==false && stop==0){
            return startTime;
        }else if(stop!=0){
            float dTime=stop-start-pauseDuration;
            return startTime>finalTime?startTime-dTime:startTime+dTime;
        }else{ //timerRun==true && stop==0
            float dTime=Time.time-start-pauseDuration-(pause?(Time.time-pauseStart):0);
            return startTime>finalTime?startTime-dTime:startTime+dTime;
        }
    }

    void updateLable(){
        float time=getCurrentTime();
        // On overshoot, stop is moved back by the overshoot so that later readings equal finalTime
        // exactly. E.g. counting down from 10 after starting at 5, a frame at 15.2 reads -0.2, and
        // stop becomes 15.0, giving 10 - 10 = 0.
        if(startTime>finalTime && stop==0){
            float overTime=time-finalTime;
            if(overTime<=0){
                stopTimer();
                stop=stop+overTime;
                time=finalTime;
                onTimeEnd.doAction();
            }
        }else if(startTime<finalTime && stop==0){
            float overTime=time-finalTime;
            if(overTime>=0){
                stopTimer();
                stop=stop-overTime;
                time=finalTime;
                onTimeEnd.doAction();
            }
        }
        // Counting down rounds up, so 2.3 shows 3; counting up rounds down.
        if(floatToFloor){
            if(startTime>finalTime){
                time=Mathf.Ceil(time);
            }else{
                time=Mathf.Floor(time);
            }
        }
        if(timeText!=null)timeText.text=time.ToString(string.IsNullOrEmpty(formatString)?"0":formatString);
    }

    public void initTimer(){
        pauseDuration=0;
        stop=0;
        timerRun=false;
        pause=false;
        updateLable();
    }
    public void pauseTimer(){
        if(pause)return;
        pause=true;
        pauseStart=Time.time;
        updateLable();
    }
    public void resumeTimer(){
        if(!pause)return;
        pause=false;
        pauseDuration+=(Time.time-pauseStart);
    }
    public void startTimer(){
        if(timerRun)return;
        timerRun=true;
        start=Time.time;
    }
    /// <summary>
    /// Folds a pause still in progress into pauseDuration, so the stopped reading leaves it out.
    /// </summary>
    public void stopTimer(){
        stop=Time.time;
        timerRun=false;
        resumeTimer();
    }
	void Update () {
        if(timerRun==false)return;
        if(pause)return;
        updateLable();
	}
}
