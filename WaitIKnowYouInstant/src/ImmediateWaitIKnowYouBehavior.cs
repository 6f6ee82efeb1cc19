/*
 * Marks every living hero as known to the player once per save, on the first campaign tick where
 * the map is the active game state and the main hero exists. A flag stored in the save stops the
 * pass from running again after loading, while the tick listener stays registered and returns
 * early. On-screen messages report the count and success, or the error text.
 */
using System;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameState;
using TaleWorlds.Core;
using TaleWorlds.Library;

namespace WaitIKnowYouInstant
{
    public class ImmediateWaitIKnowYouBehavior : CampaignBehaviorBase
    {
        private bool _applied;

        public override void RegisterEvents()
        {
            CampaignEvents.TickEvent.AddNonSerializedListener(this, OnTick);
        }

        public override void SyncData(IDataStore dataStore)
        {
            // The flag is written into save data, so a loaded game that already ran the pass skips
            // it.
            dataStore.SyncData("_appliedWaitIKnowYouInstant", ref _applied);
        }

        private void OnTick(float dt)
        {
            if (_applied) return;
            if (!(Game.Current.GameStateManager.ActiveState is MapState)) return;
            if (Hero.MainHero == null) return;

            try
            {
                DiscoverAllHeroes();
                _applied = true;
                InformationManager.DisplayMessage(new InformationMessage("[WaitIKnowYouInstant] All heroes discovered immediately!", Colors.Green));
            }
            catch (Exception e)
            {
                _applied = true; // don't retry every tick
                InformationManager.DisplayMessage(new InformationMessage($"[WaitIKnowYouInstant] Error: {e.Message}", Colors.Red));
            }
        }

        private void DiscoverAllHeroes()
        {
            int count = 0;
            foreach (var hero in Hero.AllAliveHeroes)
            {
                // Only heroes not yet known are counted; with 200 alive and 150 already known, the
                // message reads "Discovered 50 heroes."
                if (!hero.IsKnownToPlayer)
                {
                    hero.IsKnownToPlayer = true;
                    count++;
                }
            }
            InformationManager.DisplayMessage(new InformationMessage($"[WaitIKnowYouInstant] Discovered {count} heroes.", Colors.Cyan));
        }
    }
}
