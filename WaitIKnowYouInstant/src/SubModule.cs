/*
 * At each game start, registers a new ImmediateWaitIKnowYouBehavior, but only with campaign
 * starters.
 */
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;

namespace WaitIKnowYouInstant
{
    public class SubModule : MBSubModuleBase
    {
        protected override void OnGameStart(Game game, IGameStarter gameStarterObject)
        {
            // Any other kind of starter gets no behavior.
            if (gameStarterObject is CampaignGameStarter campaignGameStarter)
            {
                campaignGameStarter.AddBehavior(new ImmediateWaitIKnowYouBehavior());
            }
        }
    }
}
