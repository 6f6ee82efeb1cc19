/*
 * Marks every living hero as known to the player, once per save. On each campaign tick it waits
 * until the map screen is active and a main hero exists, then reveals heroes and sets a flag.
 * SyncData writes that flag into the save, so later loads skip the work.
 */
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameState;
using TaleWorlds.Core;
using TaleWorlds.Library;

namespace WaitIKnowYou
{
    public class WaitIKnowYouBehavior : CampaignBehaviorBase
    {
        // This hidden variable only lives in the save file, not the game UI
        private bool _applied;

        public override void RegisterEvents()
        {
            // The listener itself is not saved, so after loading OnTick runs again, but it returns
            // at once if the restored flag is set.
            CampaignEvents.TickEvent.AddNonSerializedListener(this, OnTick);
        }

        public override void SyncData(IDataStore dataStore)
        {
            // Stores the variable inside the save game file
            dataStore.SyncData("_hasAppliedWaitIKnowYou", ref _applied);
        }

        private void OnTick(float dt)
        {
            if (_applied)
            {
                return;
            }

            if (!(Game.Current.GameStateManager.ActiveState is MapState))
            {
                return;
            }

            if (Hero.MainHero == null)
            {
                return;
            }

            try
            {
                DiscoverAllHeroes();
                
                // Flag it as done permanently in the save file
                _applied = true;
                
                InformationManager.DisplayMessage(
                    new InformationMessage(
                        "[Wait! I Know You] All heroes discovered!",
                        Colors.Green));
            }
            catch (System.Exception ex)
            {
                // The flag is set on failure too, so an error is reported once instead of
                // repeating every tick.
                _applied = true;
                InformationManager.DisplayMessage(
                    new InformationMessage(
                        "[Wait! I Know You] Error: " + ex.Message,
                        Colors.Red));
            }
        }

        private void DiscoverAllHeroes()
        {
            int revealed = 0;

            foreach (Hero hero in Hero.AllAliveHeroes)
            {
                // Already-known heroes are skipped, so the count only covers heroes changed here;
                // five unknown heroes give five.
                if (!hero.IsKnownToPlayer)
                {
                    hero.IsKnownToPlayer = true;
                    revealed++;
                }
            }

            InformationManager.DisplayMessage(
                new InformationMessage(
                    $"[Wait! I Know You] Discovered {revealed} heroes (including children).",
                    Colors.Cyan));
        }
    }
}
