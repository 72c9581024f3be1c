using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Collision.Tests
{
    /// <summary>
    /// Makes a game as Program.Main does and steps it frame by frame, with keys held down through
    /// the list that MonoGame's DesktopGL keyboard reads.
    /// </summary>
    static class Play
    {
        /// <summary>
        /// The keys held down; each game's platform hands the keyboard a list of its own.
        /// </summary>
        static List<Keys> keys
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        static readonly List<Game1> games = new List<Game1>();

        static Play()
        {
            // The top score goes under a temporary home, so that a real best score is never touched.
            string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }

        /// <summary>
        /// The file that Game1 keeps the top score in, by the same expression.
        /// </summary>
        public static string TopScoreFile
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\TopScore.txt"; }
        }

        /// <summary>
        /// A new game on its start screen. Games are never disposed: MonoGame's sound can't start
        /// again in a process once one is.
        /// </summary>
        public static Game1 NewGame()
        {
            Game1 game = new Game1();
            // Kept from the garbage collector, whose finalizers would close its window from
            // another thread under the next game.
            games.Add(game);
            game.RunOneFrame();
            return game;
        }

        /// <summary>
        /// A new game with a round running, started by a key on the start screen.
        /// </summary>
        public static Game1 NewRound()
        {
            Game1 game = NewGame();
            Step(game, 1, Keys.Space);
            return game;
        }

        public static SpriteManager Manager(Game1 game)
        {
            return game.Components.OfType<SpriteManager>().Single();
        }

        public static void Hold(params Keys[] held)
        {
            keys.Clear();
            keys.AddRange(held);
        }

        /// <summary>
        /// Steps the given number of frames with the keys held, then lets them go.
        /// </summary>
        public static void Step(Game1 game, int frames, params Keys[] held)
        {
            Hold(held);
            for (int i = 0; i < frames; i++)
                game.RunOneFrame();
            keys.Clear();
        }

        /// <summary>
        /// Empties the enemy list and steps until SpriteManager spawns the next enemy.
        /// </summary>
        public static Sprite Spawn(Game1 game)
        {
            List<Sprite> enemies = Manager(game).spriteList;
            enemies.Clear();
            for (int i = 0; i < 120 && enemies.Count == 0; i++)
                game.RunOneFrame();
            return enemies.Single();
        }

        /// <summary>
        /// Adds a cupcake as SpawnEnemy does.
        /// </summary>
        public static Sprite Cupcake(Game1 game, Vector2 position, Vector2 speed)
        {
            Sprite cupcake = new AutomatedSprite(game.Content.Load<Texture2D>(@"Images/Game cupcake"), position, new Point(100, 90), 10, new Point(0, 0), new Point(1, 1), speed, "Cupcake", 1f);
            Manager(game).spriteList.Add(cupcake);
            return cupcake;
        }

        /// <summary>
        /// Adds a standing cleaver as SpawnEnemy does.
        /// </summary>
        public static Sprite Cleaver(Game1 game, Vector2 position)
        {
            Sprite cleaver = new Enemy_Sprite(game.Content.Load<Texture2D>(@"Images/Cleaver"), position, new Point(130, 57), 10, new Point(0, 0), new Point(1, 1), Vector2.Zero, "Cleaver", Manager(game), 5f);
            Manager(game).spriteList.Add(cleaver);
            return cleaver;
        }
    }
}
