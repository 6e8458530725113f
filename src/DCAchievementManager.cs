using UnityEngine;
using System.Collections.Generic;
using SA.Android.GMS.Games.Achievements;
using SA.Services;
using SA.Android.GMS.Games;
using SA.Android.GMS.Games.Leaderboard;

/// <summary>
/// Game에 들어가면서 DCAchievementManager가 생성되는데..
/// 이 순간 socialmanager가 생성되어 있어야 합니다.
/// Main스크립트가 MainScene에 있으므로 StartScene에 붙여 주어야 합니다.
/// </summary>
public class DCAchievementManager : MonoBehaviour
{
    #region Variables

    // AchieveList가 이미 Read 되었는가..
    bool isReaded = false;

    // default Achievement List
    public List<DCAchievementEntity> achieveEntity;

    /// <summary>
    /// Assigned in Start, so this stays unset until this object's Start has run. Scripts that call
    /// it earlier will not see this instance.
    /// </summary>
    public static DCAchievementManager Instance;

    #endregion Variables

    #region UnityFunc

    void Start()
    {
        Instance = this;

        Debug.Log("load DCAchievementManager");

        GetAchiveListData();
    }

    #endregion  //UnityFunc

    #region Social

    /// <summary>
    /// 로그인 상태 변경시 호출되는 함수. (로그인 상태가 변경되었을때) (SocialManager에서 호출한다.)
    /// </summary>
    /// <param name="isLogin"></param>
    public void OnSocialIsLoginOK(bool isLogin)
    {
        Debug.Log("OnSocialIsLoginOK : " + isLogin);

        if (isLogin)
        {
            SocialManager.Instance.LoadLeaderboard();
        }
    }

    #endregion  //Social

    #region DataFunc


    /// <summary>
    /// Achievement의 데이터 로딩.
    /// </summary>
    public List<DCAchievementEntity> GetAchiveListData()
    {
        // Only saved progress is taken from the file. Entries are matched by achieveName against
        // the inspector list, and saved names missing from that list are dropped.
        List<DCAchievementEntity> achieveList = DCFileManager.readFileBody("achievement") as List<DCAchievementEntity>;
        if (achieveList != null)
        {
            foreach (DCAchievementEntity ae in achieveList)
            {
                Debug.Log("ae.achieveName : " + ae.achieveName);
                DCAchievementEntity tarEntity = GetAchieveEntityByName(ae.achieveName);
                if (tarEntity != null)
                {
                    tarEntity.isComplete = ae.isComplete;
                    tarEntity.isHidden = ae.isHidden;
                    tarEntity.currentStep = ae.currentStep;
                }
            }

            // FileData객체에, filemanager가 원하는 내용을 기입한 후에 k-v로 객체를 넣어준다.
            DCFileManager.InsertFileDataToCache("achievement", new DCFileData("achieve", achieveEntity));

            return achieveEntity;
        }
        else
        {
            // The cache always holds the inspector list, not the loaded one. Later saves therefore
            // write achieveEntity with any merged progress.
            DCFileManager.InsertFileDataToCache("achievement", new DCFileData("achieve", achieveEntity));

            return achieveEntity;
        }
    }

    /// <summary>
    /// Achievement의 데이터 저장. (Overwrite sync)
    /// </summary>
    public void SaveAchiveListData()
    {
        DCFileManager.writeCacheFile("achievement");
    }

    #endregion  //DataFunc


    #region Achievement

    /// <summary>
    /// 업적 잠금 해제. (id는 GCId and GPGId 모두 비슷한 포맷으로 들어옴)
    /// </summary>
    void UnlockAchievement(string id)
    {
        // Every entry whose GC or GPG id matches is changed, not only the first one.
        foreach (DCAchievementEntity ae in achieveEntity) {
            if (ae.identifierGC == id || ae.identifierGPG == id)
            {
                ae.isComplete = true;
            }
        }

        // Achieve List 업현
        SaveAchiveListData();
    }

    /// <summary>
    /// 업적 공개. (id는 GCId and GPGId 모두 비슷한 포맷으로 들어옴)
    /// </summary>
    void RevealAchievement(string id)
    {
        foreach (DCAchievementEntity ae in achieveEntity)
        {
            if (ae.identifierGC == id || ae.identifierGPG == id)
            {
                ae.isHidden = false;
            }
        }

        // Achieve List 업현
        SaveAchiveListData();
    }

    /// <summary>
    /// 업적 단계 초기화. (id는 GCId and GPGId 모두 비슷한 포맷으로 들어옴)
    /// </summary>
    public void ResetAchieveStep(string id)
    {
        foreach (DCAchievementEntity ae in achieveEntity)
        {
            if (ae.identifierGC == id || ae.identifierGPG == id)
            {
                // Unlike unlock and reveal, step resets here are not saved to the file.
                ae.ResetStep();
            }
        }
    }

    /// <summary>
    /// 모든 업적 단계 초기화.
    /// </summary>
    public void InitAchieveStep()
    {
        foreach (DCAchievementEntity ae in achieveEntity)
        {
            ae.ResetStep();
        }
    }

    /// <summary>
    /// achieveName으로 Entity 획득.
    /// </summary>
    public DCAchievementEntity GetAchieveEntityByName(string name)
    {
        foreach (DCAchievementEntity ae in achieveEntity)
        {
            if (ae.achieveName == name)
            {
                return ae;
            }
        }

        return null;
    }

    /// <summary>
    /// id로 Entity 획득.
    /// </summary>
    public DCAchievementEntity GetAchieveEntity(string id)
    {
        foreach (DCAchievementEntity ae in achieveEntity)
        {
            if (ae.identifierGC == id || ae.identifierGPG == id)
            {
                return ae;
            }
        }

        return null;
    }

	/// <summary>
	/// 획득하지 않은 업적중 완료한 업적을 찾아 획득시킨다.
	/// ignoreImmediatlyFlag : True일시 fireImmediatly를 무시하고 업적획득을 시도한다. 즉시 업적획득 여부를 알고 싶을 경우 true로 설정한다.
	/// </summary>
	public void FireAchievement(bool ignoreImmediatlyFlag = false)
	{
		foreach(DCAchievementEntity ae in achieveEntity)
		{
			// Entries are looked up by name, so entries that share a name all resolve to the first
			// match.
			FireAchievement(ae.achieveName, ignoreImmediatlyFlag);
		}
	}

	/// <summary>
	/// 획득하지 않은 업적중 완료한 업적을 찾아 획득시킨다.
	/// ignoreImmediatlyFlag : True일시 fireImmediatly를 무시하고 업적획득을 시도한다. 즉시 업적획득 여부를 알고 싶을 경우 true로 설정한다.
	/// </summary>
    public void FireAchievement(string name, bool ignoreImmediatlyFlag = false)
    {
		// In the editor nothing is reported and no local state changes.
		if( Application.isEditor == true )
		{
			return;
		}

        DCAchievementEntity ae = GetAchieveEntityByName(name);
		if( ae == null)
		{
			return;
		}

		if(ae.IsNewlyComplete())
		{
			if(ignoreImmediatlyFlag == true || ae.fireImmediatly == true)
			{
				if(ae.isStepType)
				{
					// A step achievement resets its steps and adds one increment per fire. It does
					// not set isComplete, and the reset is not saved here.
					ae.ResetStep();

					GooglePlayManager.instance.IncrementAchievementById(ae.identifierGPG, 1);
				}
				else
				{
					// A one-shot achievement is reported first, then marked complete and saved.
					GooglePlayManager.instance.UnlockAchievementById(ae.identifierGPG);

					ae.isComplete = true;

					SaveAchiveListData();
				}
			}
		}
    }

    #endregion  // Achievement
}
