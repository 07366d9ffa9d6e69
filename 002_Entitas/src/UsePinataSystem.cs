/*
 * Pays out a pinata tap. When an interactable pinata gets Use, one random reward is drawn for its
 * RewardId and converted to coins or gems through the data definitions. It is shown flying from
 * the pinata's view position and credited to the player. Then UsesAmount drops by one and Use is
 * cleared.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;


public class UsePinataSystem : ReactiveSystem
{
    private CurrenciesController _currenciesController;

    public UsePinataSystem(Contexts contexts, CurrenciesController currenciesController) : base(contexts.game)
    {
        _currenciesController = currenciesController;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(Matcher.AllOf(GameMatcher.Use, GameMatcher.Interactable), GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.isUse && entity.isPinata;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            UnityEngine.Vector3 position = entity.view.value.position;

            // Asks for a single reward per use. A pinata created with maxTaps 3 has a UsesAmount
            // of 2 after its first tap.
            List<Reward> rewards = Reward.GetRandomRewardById(entity.rewardId.value, 1);

            foreach (Reward reward in rewards)
            {
                switch (reward.type)
                {
                    case "COINS":

                        Coin coin = new Coin(DAO.Instance.data.Items.Coin.FirstOrDefault(x => x.id == reward.itemId));

                        _currenciesController.SetFromFlyingCurrencyPosition(position, coin.coinsAmount * reward.quantity, true, Currencies.COIN);
                        PlayerManager.Instance.GiveCoins(coin.coinsAmount * reward.quantity);

                        break;

                    case "GEMS":

                        Gem gem = DAO.Instance.data.Items.Gem.FirstOrDefault(x => x.id == reward.itemId);

                        _currenciesController.SetFromFlyingCurrencyPosition(position, gem.gemsAmount * reward.quantity, true, Currencies.GEM);
                        PlayerManager.Instance.GiveGems(gem.gemsAmount * reward.quantity);

                        break;
                }
            }

            // Unlike OnUseRewardSystem, this decrements UsesAmount without a presence check, so
            // pinatas must carry one, as CreatePinata provides.
            entity.ReplaceUsesAmount(entity.usesAmount.value - 1);
            entity.IsUse(false);
        }
    }
}
