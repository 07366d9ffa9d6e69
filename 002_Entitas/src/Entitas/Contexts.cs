/*
 * Creates and holds the Game, Input and Pools contexts, each built by CreateContext from a name
 * plus the count, names and types in the matching ids class. The constructor leaves all three
 * fields null, so SetAllContexts must run before the fields or allContexts are read.
 * sharedInstance creates one Contexts on first read and keeps returning it until reassigned,
 * without calling SetAllContexts.
 */
using System;
using Entitas;

namespace Entitas {
    public class Contexts {

        public  Entitas.Context game;
        public Entitas.Context input;
        public Entitas.Context pools;

        public Contexts() {
        }

        public static Entitas.Context CreateGameContext() {
            return CreateContext (
                "Game",
                GameComponentIds.TotalComponents,
                GameComponentIds.componentNames,
                GameComponentIds.componentTypes
            );
        }

        public static Entitas.Context CreateInputContext() {
            return CreateContext (
                "Input",
                InputComponentIds.TotalComponents,
                InputComponentIds.componentNames,
                InputComponentIds.componentTypes
            );
        }

        public static Entitas.Context CreatePoolsContext() {
            return CreateContext (
                "Pools",
                PoolsComponentIds.TotalComponents,
                PoolsComponentIds.componentNames,
                PoolsComponentIds.componentTypes
            );
        }

        /// <summary>
        /// Builds a new array on each read, ordered game, input, pools; its entries are null until
        /// SetAllContexts has run.
        /// </summary>
        public Entitas.Context[] allContexts { get {
                return new [] { game, input, pools };
            } }

        /// <summary>
        /// Each call replaces all three fields with newly created contexts.
        /// </summary>
        public void SetAllContexts() {
            game = CreateGameContext();
            input = CreateInputContext();
            pools = CreatePoolsContext();
        
        }

        static Contexts _sharedInstance;
        public static Contexts sharedInstance {
            get {
                if (_sharedInstance == null) {
                    _sharedInstance = new Contexts();
                }

                return _sharedInstance;
            }
            // Assigning null makes the next read create a fresh Contexts whose fields are null.
            set { _sharedInstance = value; }
        }

        public static Context CreateContext(string name, int totalComponents, string[] componentNames, Type[] componentTypes) {
            var context = new Context(
                totalComponents, 0,
                new ContextInfo(
                    name,
                    componentNames,
                    componentTypes
                    )
                );
            return context;
        
        }
    }
}
