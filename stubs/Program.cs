// Stand-in for the game's start: loads the module folder named on the command line as the game
// does, then plays a short campaign with it, with a save and a load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameState;
using TaleWorlds.Core;

namespace TaleWorlds
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Only the first SubModule entry is read here, while the game loads each submodule
            // that SubModule.xml lists.
            XElement subModule = XDocument.Load(Path.Combine(args[0], "SubModule.xml")).Root.Element("SubModules").Element("SubModule");
            Assembly assembly = Assembly.LoadFrom(Path.Combine(args[0], "bin", "Win64_Shipping_Client", subModule.Element("DLLName").Attribute("value").Value));
            MBSubModuleBase module = (MBSubModuleBase)Activator.CreateInstance(assembly.GetType(subModule.Element("SubModuleClassType").Attribute("value").Value));

            Hero.MainHero = new Hero { IsKnownToPlayer = true };
            Hero.AllAliveHeroes = new List<Hero> { Hero.MainHero, new Hero(), new Hero() };
            List<CampaignBehaviorBase> behaviors = StartCampaign(module);
            Tick(new Core.GameState());
            Tick(new MapState());

            SaveFile save = new SaveFile();
            behaviors.ForEach(behavior => behavior.SyncData(save));
            Hero.AllAliveHeroes.Add(new Hero());

            behaviors = StartCampaign(module);
            save.IsLoading = true;
            behaviors.ForEach(behavior => behavior.SyncData(save));
            Tick(new MapState());
        }

        private static List<CampaignBehaviorBase> StartCampaign(MBSubModuleBase module)
        {
            Game.Current = new Game();
            CampaignEvents.TickEvent = new CampaignEvent<float>();
            CampaignGameStarter starter = new CampaignGameStarter();
            module.OnGameStart(Game.Current, starter);
            starter.Behaviors.ForEach(behavior => behavior.RegisterEvents());
            return starter.Behaviors;
        }

        private static void Tick(Core.GameState state)
        {
            Game.Current.GameStateManager.ActiveState = state;
            // Each tick passes a fixed 0.1 seconds, where the game passes the time that has
            // actually elapsed.
            CampaignEvents.TickEvent.Listeners?.Invoke(0.1f);
            Console.WriteLine($"{Hero.AllAliveHeroes.Count(hero => hero.IsKnownToPlayer)} of {Hero.AllAliveHeroes.Count} heroes known");
        }
    }
}
