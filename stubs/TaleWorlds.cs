// Stand-in for the game's assemblies, which can't run here: only the classes and members that
// the modules call, doing with them what the game does.
using System;
using System.Collections.Generic;

namespace TaleWorlds.Library
{
    public readonly record struct Color(float Red, float Green, float Blue);

    public static class Colors
    {
        public static readonly Color Green = new Color(0, 1, 0), Red = new Color(1, 0, 0), Cyan = new Color(0, 1, 1);
    }

    public record InformationMessage(string Information, Color Color);

    public static class InformationManager
    {
        // Standard output is the game's message log here: one line a message, without its colour.
        public static void DisplayMessage(InformationMessage message)
        {
            Console.WriteLine(message.Information);
        }
    }
}

namespace TaleWorlds.Core
{
    public class GameState
    {
    }

    public class GameStateManager
    {
        public GameState ActiveState;
    }

    public class Game
    {
        public static Game Current;
        public GameStateManager GameStateManager = new GameStateManager();
    }

    public interface IGameStarter
    {
    }

    public abstract class MBSubModuleBase
    {
        protected internal virtual void OnGameStart(Game game, IGameStarter gameStarterObject)
        {
        }
    }
}

namespace TaleWorlds.CampaignSystem.GameState
{
    public class MapState : TaleWorlds.Core.GameState
    {
    }
}

namespace TaleWorlds.CampaignSystem
{
    public class Hero
    {
        public static Hero MainHero;
        public static List<Hero> AllAliveHeroes = new List<Hero>();
        public bool IsKnownToPlayer;
    }

    public interface IDataStore
    {
        void SyncData<T>(string key, ref T data);
    }

    // The save file: takes each value by its key while the game saves, and hands it back while it loads.
    public class SaveFile : IDataStore
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public bool IsLoading;

        public void SyncData<T>(string key, ref T data)
        {
            if (!IsLoading)
            {
                _values[key] = data;
            }
            else if (_values.TryGetValue(key, out object value))
            {
                data = (T)value;
            }
        }
    }

    public abstract class CampaignBehaviorBase
    {
        public abstract void RegisterEvents();

        public abstract void SyncData(IDataStore dataStore);
    }

    public class CampaignGameStarter : TaleWorlds.Core.IGameStarter
    {
        public List<CampaignBehaviorBase> Behaviors = new List<CampaignBehaviorBase>();

        public void AddBehavior(CampaignBehaviorBase campaignBehavior)
        {
            Behaviors.Add(campaignBehavior);
        }
    }

    public class CampaignEvent<T>
    {
        public Action<T> Listeners;

        public void AddNonSerializedListener(object owner, Action<T> action)
        {
            Listeners += action;
        }
    }

    public static class CampaignEvents
    {
        // Each campaign has its own events, so the game starts this anew with every campaign.
        public static CampaignEvent<float> TickEvent = new CampaignEvent<float>();
    }
}
