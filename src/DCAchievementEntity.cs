//업적 하나의 데이터(저장 대상)
[System.Serializable]
public class DCAchievementEntity {
    public string achieveName;
    public string identifierGC;
    public string identifierGPG;
    public bool isComplete;
    public bool isHidden;
    public int currentStep;
    public int goalStep;
    public bool fireImmediatly;
    public bool isStepType;

    public void ResetStep(){
        currentStep=0;
    }
    /// <summary>
    /// Not complete yet, and the steps have reached the goal.
    /// </summary>
    public bool IsNewlyComplete(){
        return !isComplete && currentStep>=goalStep;
    }
}
