
/// <summary>
/// Desctructor for what kind of Reward you would get on duplication
/// </summary>
[System.Serializable]
public class EggRewardOnDuplicate : BaseDAO
{
    //General Information
    public string id;
    public int amountOfToys;
    public string rewardOnDuplicate;

    public EggRewardOnDuplicate()
    {
    }

    //Copy Constructor
    public EggRewardOnDuplicate(EggRewardOnDuplicate copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        amountOfToys = copy.amountOfToys;
        rewardOnDuplicate = copy.rewardOnDuplicate;
    }
}
