/*
 * Drives real Game1 instances through the Play helpers: each test builds a game, steps it frame by
 * frame with keys held, sometimes drops cupcakes or cleavers straight into the SpriteManager's
 * list, then checks score, lives, level, positions and whether the manager is enabled and visible.
 * Held keys live in a static keyboard list, and the top score is a single file. Parallel tests
 * would share both, so the assembly attribute runs the tests one at a time.
 */
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Collision.Tests
{
    public class GameTests
    {
        [Fact]
        public void TheProgramStartsOnTheStartScreen()
        {
            // NewGame has already run one frame, so this is the start screen. The manager is off,
            // but the player already exists.
            SpriteManager manager = Play.Manager(Play.NewGame());

            Assert.False(manager.Enabled);
            Assert.False(manager.Visible);
            Assert.NotNull(manager.player);
        }

        [Fact]
        public void AKeyStartsARoundAndAfterAReplayWaitsOutGamePause()
        {
            Game1 game = Play.NewGame();
            SpriteManager manager = Play.Manager(game);
            Play.Step(game, 1, Keys.A);
            Assert.True(manager.Enabled && manager.Visible);

            // Zero lives ends the round on the next frame. The test expects Enter for two frames
            // to leave the manager off, and the round to run only after six more frames with Enter
            // held, eight in all.
            game.currentLives = 0;
            Play.Step(game, 1);
            Play.Step(game, 2, Keys.Enter);
            Assert.False(manager.Enabled);
            Play.Step(game, 6, Keys.Enter);
            Assert.True(manager.Enabled && manager.Visible);
        }

        [Fact]
        public void ArrowKeysFlyThePlayerWithinTheWindow()
        {
            Game1 game = Play.NewRound();
            User_ControlledSprite player = Play.Manager(game).player;
            Rectangle window = game.Window.ClientBounds;

            player.position = new Vector2(300, 200);
            // Speed is read again before each step, so the expected position uses the speed in
            // force for that frame.
            Vector2 speed = player.speed;
            Play.Step(game, 1, Keys.Right, Keys.Down);
            Assert.Equal(new Vector2(300, 200) + speed, player.position);
            Vector2 at = player.position;
            speed = player.speed;
            Play.Step(game, 1, Keys.Left, Keys.Up);
            Assert.Equal(at - speed, player.position);

            // From the window's far corner, one right-down step is expected to pull the player
            // back to those offsets from the edges.
            player.position = new Vector2(window.Width, window.Height);
            Play.Step(game, 1, Keys.Right, Keys.Down);
            Assert.Equal(new Vector2(window.Width - 106, window.Height - 96), player.position);
            player.position = new Vector2(1, 1);
            // From (1, 1), an up-left step is expected to stop at zero rather than go negative.
            Play.Step(game, 1, Keys.Left, Keys.Up);
            Assert.Equal(Vector2.Zero, player.position);
        }

        [Fact]
        public void EnemiesComeInFromTheRightAndCleaversChaseThePlayersHeight()
        {
            Game1 game = Play.NewRound();
            SpriteManager manager = Play.Manager(game);
            int right = game.GraphicsDevice.PresentationParameters.BackBufferWidth;

            // Spawn empties the list first, so the one enemy returned is the freshly spawned one,
            // expected within 20 pixels of the back buffer's right edge.
            Sprite enemy = Play.Spawn(game);
            float x = enemy.position.X;
            Assert.InRange(x, right - 20, right - 1);
            Play.Step(game, 1);
            Assert.Equal(x + enemy.speed.X, enemy.position.X);

            manager.player.position = new Vector2(0, 200);
            // Play.Cleaver gives zero speed, so any vertical move in the next frame comes from
            // chasing the player's height of 200.
            Sprite above = Play.Cleaver(game, new Vector2(700, 100));
            Sprite below = Play.Cleaver(game, new Vector2(700, 300));
            int chase = manager.chaseSpeed;
            Play.Step(game, 1);
            Assert.Equal(100 + chase, above.position.Y);
            Assert.Equal(300 - chase, below.position.Y);
        }

        [Fact]
        public void CatchingACupcakeScoresAPoint()
        {
            Game1 game = Play.NewRound();
            // Placed on the player with zero speed, the cupcake overlaps on the very first frame.
            Sprite cupcake = Play.Cupcake(game, Play.Manager(game).player.position, Vector2.Zero);

            Play.Step(game, 1);

            Assert.Equal(1, game.currentScore);
            Assert.DoesNotContain(cupcake, Play.Manager(game).spriteList);
        }

        [Fact]
        public void ACleaverHitEndsTheRoundAtOnce()
        {
            Game1 game = Play.NewRound();
            SpriteManager manager = Play.Manager(game);
            // The cleaver overlaps the player from the start, and two frames are expected to zero
            // the lives and leave the start screen showing.
            Play.Cleaver(game, manager.player.position);

            Play.Step(game, 2);

            Assert.Equal(0, game.currentLives);
            Assert.True(game.killedByCleaver);
            Assert.False(manager.Enabled || manager.Visible);
        }

        [Fact]
        public void ThreeMissedCupcakesEndTheRound()
        {
            Game1 game = Play.NewRound();
            SpriteManager manager = Play.Manager(game);
            for (int i = 0; i < 3; i++)
                Play.Cupcake(game, new Vector2(-99, 150 * i), new Vector2(-2, 0));

            Play.Step(game, 1);
            Assert.Equal(0, game.currentLives);
            Play.Step(game, 1);
            Assert.False(game.killedByCleaver);
            Assert.False(manager.Enabled || manager.Visible);
        }

        [Fact]
        public void ScoresOfTenAndTwentyRaiseTheLevelAndGiveOneLifeEach()
        {
            Game1 game = Play.NewRound();
            SpriteManager manager = Play.Manager(game);

            // Reaching 10 is expected to give level 2, the listed enemy settings, and one more
            // life, from 3 to 4.
            game.currentScore = 10;
            Play.Spawn(game);
            Play.Spawn(game);
            Assert.Equal(2, game.currentLevel);
            Assert.Equal(new[] { 6, 10, 2, 70 }, new[] { manager.enemyMinSpeed, manager.enemyMaxSpeed, manager.chaseSpeed, manager.likelihoodAutomated });
            Assert.Equal(4, game.currentLives);

            // A spawn at 11 comes before the one at 20, and lives are expected to rise only to 5,
            // so passing 10 again gives no further life.
            game.currentScore = 11;
            Play.Spawn(game);
            game.currentScore = 20;
            Play.Spawn(game);
            Assert.Equal(3, game.currentLevel);
            Assert.Equal(5, game.currentLives);
        }

        [Fact]
        public void ABeatenTopScoreIsSavedAndReadBackOnTheStartScreen()
        {
            // Play points HOME at a temporary folder, so this file is a throwaway.
            File.WriteAllText(Play.TopScoreFile, "5");
            Game1 game = Play.NewRound();
            // A score of 4 doesn't beat the stored 5, so the file keeps 5.
            game.currentScore = 4;
            game.currentLives = 0;
            Play.Step(game, 2);
            Assert.Equal("5", File.ReadAllText(Play.TopScoreFile));
            game.currentScore = 6;
            Play.Step(game, 1);
            Assert.Equal("6", File.ReadAllText(Play.TopScoreFile));

            // Play again: the start screen reads 6 back, then keeps it when the file holds no number.
            Play.Step(game, 1, Keys.Enter);
            Play.Step(game, 1);
            File.WriteAllText(Play.TopScoreFile, "no number");
            // Seven frames with Space start a round from the start screen after the file has been
            // spoiled.
            Play.Step(game, 7, Keys.Space);
            game.currentScore = 6;
            game.currentLives = 0;
            Play.Step(game, 2);
            // A score of 6 only equals the top score read back earlier, so nothing is written.
            Assert.Equal("no number", File.ReadAllText(Play.TopScoreFile));
        }

        [Fact]
        public void EnterOnGameOverPlaysAgain()
        {
            Game1 game = Play.NewRound();
            SpriteManager manager = Play.Manager(game);
            Play.Cupcake(game, new Vector2(500, 200), Vector2.Zero);
            manager.enemyMinSpeed = 10;
            manager.enemyMaxSpeed = 14;
            manager.player.position = new Vector2(300, 200);
            game.currentScore = 7;
            game.currentLives = 0;

            // The first frame ends the round; Enter on the next frame is expected to reset lives,
            // score, enemy speeds, the sprite list and the player, and to return to the start
            // screen.
            Play.Step(game, 1);
            Play.Step(game, 1, Keys.Enter);

            Assert.Equal(3, game.currentLives);
            Assert.Equal(0, game.currentScore);
            Assert.Equal(new[] { 2, 6 }, new[] { manager.enemyMinSpeed, manager.enemyMaxSpeed });
            Assert.Empty(manager.spriteList);
            Assert.Equal(Vector2.Zero, manager.player.position);
            Assert.False(manager.Enabled || manager.Visible);
        }

        [Fact]
        public void EscapeEndsTheGameLoop()
        {
            Game1 game = Play.NewGame();
            bool stoppedByTimer = false;
            Play.Hold(Keys.Escape);
            // The timer quits the game after ten seconds if Escape has not ended Run by then, so
            // stoppedByTimer tells which one stopped the loop.
            using (new Timer(_ => { stoppedByTimer = true; game.Exit(); }, null, 10000, Timeout.Infinite))
                game.Run();
            // Releases Escape so that later games start with no key held.
            Play.Hold();

            Assert.False(stoppedByTimer);
        }
    }
}
