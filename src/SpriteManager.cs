using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Collision
{
    /// <summary>
    /// A component used for creating and manipulating sprites. These sprites can be enemy sprites 
    /// or player sprites. Some enemies steer vertically towards the player instead of keeping a
    /// straight path. This will also set the difficulty of each level by setting the speed of the
    /// enemies and the sprite. Plus, it increases the chance of the swords called "Cleavers" being
    /// the choice sprite instead of the cupcakes.
    /// </summary>
    public class SpriteManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        //A list of sprites waiting to be displayed
        public List<Sprite> spriteList = new List<Sprite>();

        public User_ControlledSprite player;

        /// <summary>
        /// Spawn gaps in milliseconds, fed to Random.Next whose upper bound is exclusive, so the
        /// first gaps fall between 500 and 999 ms.
        /// </summary>
        int enemySpawnMinMilliseconds = 500; //Initial value is 500
        int enemySpawnMaxMilliseconds = 1000; //Initial value is 1000

        /// <summary>
        /// Enemy horizontal speeds in pixels per frame; the level cases in SpawnEnemy overwrite
        /// both, and the minimum must not exceed the maximum or Random.Next throws.
        /// </summary>
        public int enemyMinSpeed = 2; //Initial value is 2
        public int enemyMaxSpeed = 6; //Initial value is 6
        /// <summary>
        /// Vertical pixels per frame that a chasing cleaver moves toward the player; zero until the
        /// first level case in SpawnEnemy sets it.
        /// </summary>
        public int chaseSpeed;

        int nextSpawnTime = 0;

        /// <summary>
        /// Percent chance, out of 100, that a spawn is a cupcake rather than a cleaver: 75 gives
        /// three cupcakes in four.
        /// </summary>
        public int likelihoodAutomated = 75;


        /// <summary>
        /// Counts GainLife calls since the last reset; a life is granted only while it is zero.
        /// </summary>
        int lifeCount = 0;

        /// <summary>
        /// A private method for resetting the spawn time.
        /// </summary>
        private void RestartSpawnTime()
        {
            nextSpawnTime = (((Game1)Game).rnd.Next(enemySpawnMinMilliseconds, enemySpawnMaxMilliseconds));
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="game"></param>
        public SpriteManager(Game game)
            : base(game)
        {
        }


        /// <summary>
        /// This method will call the restart spawn method and then initialize the entire component
        /// </summary>
        public override void Initialize()
        {
            // The first gap is drawn before base.Initialize, which for a DrawableGameComponent
            // runs LoadContent and creates the player; Game must be a Game1 with rnd ready here or
            // the cast or call fails.
            RestartSpawnTime();
            base.Initialize();
        }

        /// <summary>
        /// This method handles updating the component by adding to the spawn timer and
        /// calling the sprite superclass.
        /// </summary>
        /// <param name="gameTime">Snapshot of timing values</param>
        public override void Update(GameTime gameTime)
        {
            // The player moves first so chasing cleavers steer toward this frame's position.
            player.Update(gameTime, Game.Window.ClientBounds);
            // Chasers are picked out by the cue name "Cleaver" that SpawnEnemy gives cleavers;
            // renaming one string without the other stops the chase.
            foreach (Sprite enemySprite in spriteList)
            {
                //This give more variety of enemy paths by having those around the sprite
                //follow the sprite and try to attack it head on
                if (enemySprite.collisionCueName == "Cleaver")
                {
                    // If the cleaver is below the player sprite, it will move up
                    // towards the player
                    if (enemySprite.GetPosition.Y > player.GetPosition.Y)
                    {
                        enemySprite.position.Y -= chaseSpeed;
                    }
                    // Else, if the cleaver is above the player sprite, it will move down
                    // towards the player
                    else
                    {
                        // When both Y values are equal this branch runs, so a level cleaver steps
                        // down by chaseSpeed.
                        enemySprite.position.Y += chaseSpeed;
                    }
                }
            }

            // ElapsedGameTime.Milliseconds is the 0 to 999 millisecond part of the span; at the
            // default 60 frames a second each frame subtracts 16, so a 500 ms gap lasts about 32
            // frames.
            nextSpawnTime -= (gameTime.ElapsedGameTime.Milliseconds);

            // At most one enemy spawns per frame, however far below zero the timer has gone; the
            // new gap replaces the leftover rather than adding to it.
            if (nextSpawnTime < 0)
            {
                SpawnEnemy();
                RestartSpawnTime();
            }

            //Use the for loop when removing items from a list being enumerated
            for (int k = 0; k < spriteList.Count; k++)
            {
                Sprite enemy = spriteList[k];
                enemy.Update(gameTime, Game.Window.ClientBounds);

                //If the player gets hit by the enemy, the player and enemy will disappear
                if (enemy.collisionRect.Intersects(player.collisionRect))
                {
                    //If the player is hit by a "Cupcake", they will store 1 point and remove the cupcake
                    if (enemy.collisionCueName == "Cupcake")
                    {
                        ((Game1)(this.Game)).AddScore(1);
                    }
                    //Else, they would be killed by a "Cleaver". This would bring the lives to 0 ending the game
                    else
                    {
                        ((Game1)(this.Game)).currentLives = 0;
                        // Clearing lifeCount lets the next level case grant a life again.
                        lifeCount = 0;
                        ((Game1)(this.Game)).killedByCleaver = true;
                    }
                    spriteList.RemoveAt(k);
                    // RemoveAt shifts the next sprite into index k; stepping k back makes the
                    // loop's k++ land on it instead of skipping it.
                    k--;
                }

                //If the player didn't get hit, they will remove off the screen
                if (enemy.IsOutOfBounds(Game.Window.ClientBounds))
                {
                    //If the "Cupcake" goes off the screen, the player will lose a life
                    if (enemy.collisionCueName == "Cupcake")
                    {
                        ((Game1)(this.Game)).LivesLost(1);
                    }
                    //Else, nothing will happen. The player is safe from this "Cleaver"
                    spriteList.RemoveAt(k);
                    k--;
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This method will spawns the enemy sprites for the user to deter from.
        /// </summary>
        private void SpawnEnemy()
        {
            //create the position of the enemy sprite
            Vector2 enemyPosition = Vector2.Zero;
            
            //create the speed of the enemy sprite
            Vector2 enemySpeed = Vector2.Zero;

            //setting the framesize for the enemy sprite
            Point frameSize = new Point(64, 64);

            //This uses the current score to switch between scores and speeds to up the difficulty the more
            //points the player gets
            switch (((Game1)(this.Game)).currentScore)
            {
                //Level 1
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    // Level settings are applied only when a spawn happens while the score equals
                    // a case value; scores between cases keep whatever the last matching case set.
                    // Scores 0 to 9 reapply these values on every spawn.
                    enemyMinSpeed = 2;
                    enemyMaxSpeed = 5;
                    likelihoodAutomated = 75;
                    chaseSpeed = 1;
                    player.speed = new Vector2(10f);
                    ((Game1)(this.Game)).currentLevel = 1;
                    break;

                //Level 2
                case 10:
                    enemyMinSpeed = 6;
                    enemyMaxSpeed = 10;
                    likelihoodAutomated = 70;
                    chaseSpeed = 2;
                    // Every spawn while the score stays at 10 calls GainLife, but only the first
                    // adds a life: lifeCount goes from 0 to 1 with a life, then 2, 3 and so on
                    // without one.
                    GainLife();
                    ((Game1)(this.Game)).currentLevel = 2;
                    break;

                //Resetting the lives for each level after two levels the player plays
                case 11:
                    // Clears the count while the score is 11 so the GainLife call at score 20 can
                    // grant a life again.
                    lifeCount = 0;
                    break;

                //Level 3
                case 20:
                    enemyMinSpeed = 8;
                    enemyMaxSpeed = 12;
                    likelihoodAutomated = 60;
                    chaseSpeed = 3;
                    GainLife();
                    ((Game1)(this.Game)).currentLevel = 3;
                    break;

                //Resetting the lives for each level after two levels the player plays
                case 21:
                    lifeCount = 0;
                    break;

                //Level 4
                case 30:
                    enemyMinSpeed = 10;
                    enemyMaxSpeed = 14;
                    likelihoodAutomated = 40;
                    chaseSpeed = 3;
                    //giving less time between each sprite
                    enemySpawnMinMilliseconds = 400;
                    enemySpawnMaxMilliseconds = 800;
                    ((Game1)(this.Game)).currentLevel = 4;
                    GainLife();
                    break;

                //Resetting the lives for each level after two levels the player plays
                case 31:
                case 41:
                case 51:
                case 61:
                case 71:
                case 81:
                    lifeCount = 0;
                    break;

                //Level 5
                case 40:
                    enemyMinSpeed = 14;
                    enemyMaxSpeed = 16;
                    likelihoodAutomated = 39;
                    chaseSpeed = 3;
                    ((Game1)(this.Game)).currentLevel = 5;
                    GainLife();
                    break;

                //Level 6
                case 50:
                    enemyMinSpeed = 16;
                    enemyMaxSpeed = 17;
                    likelihoodAutomated = 38;
                    chaseSpeed = 2;
                    ((Game1)(this.Game)).currentLevel = 6;
                    GainLife();
                    break;

                //Level 7
                case 60:
                    enemyMinSpeed = 17;
                    enemyMaxSpeed = 18;
                    likelihoodAutomated = 37;
                    chaseSpeed = 2;
                    ((Game1)(this.Game)).currentLevel = 7;
                    GainLife();
                    break;

                //Level 8
                case 70:
                    enemyMinSpeed = 18;
                    enemyMaxSpeed = 19;
                    likelihoodAutomated = 35;
                    chaseSpeed = 2;
                    ((Game1)(this.Game)).currentLevel = 8;
                    GainLife();
                    break;

                //Level 9
                case 80:
                    enemyMinSpeed = 19;
                    enemyMaxSpeed = 20;
                    likelihoodAutomated = 34;
                    chaseSpeed = 2;
                    ((Game1)(this.Game)).currentLevel = 9;
                    GainLife();
                    break;

                //Level 10
                case 90:
                    enemyMinSpeed = 22;
                    enemyMaxSpeed = 26;
                    likelihoodAutomated = 20;
                    chaseSpeed = 5;
                    ((Game1)(this.Game)).currentLevel = 10;
                    GainLife();
                    break;
            }

            //Creating a random path to spawn the sprite
            //Will be more difficult for the user the higher the level
            int randomPath = ((Game1)(this.Game)).rnd.Next(4);
            // The four paths differ only in a vertical offset of -10, +10, 0 or +20 on the random
            // Y; all start at the right edge and move left.
            switch (randomPath)
            {
                //The first path is a straight line at the back of the screen
                case 0:
                    // Y is drawn from 0 to BackBufferHeight - 65 using the local 64-pixel
                    // frameSize, not the sprite's own frame size; on a 480-pixel-high buffer this
                    // path gives -10 to 405. A BackBufferHeight below 64 makes Random.Next throw.
                    enemyPosition = new Vector2(GraphicsDevice.PresentationParameters.BackBufferWidth, (((Game1)(this.Game)).rnd.Next(0, this.Game.GraphicsDevice.PresentationParameters.BackBufferHeight - frameSize.Y) - 10));
                    // X speed is negated so the sprite travels left; in level 1, Next(2, 5) gives
                    // 2 to 4 pixels per frame.
                    enemySpeed = new Vector2((-((Game1)(this.Game)).rnd.Next(enemyMinSpeed, enemyMaxSpeed)), 0);
                    break;

                //The second path is a sraight line at the back of the screen but is below the first
                case 1:
                    enemyPosition = new Vector2(GraphicsDevice.PresentationParameters.BackBufferWidth, (((Game1)(this.Game)).rnd.Next(0, this.Game.GraphicsDevice.PresentationParameters.BackBufferHeight - frameSize.Y) + 10));
                    enemySpeed = new Vector2((-((Game1)(this.Game)).rnd.Next(enemyMinSpeed, enemyMaxSpeed)), 0);
                    break;

                //The third path is a straight line as well at the very back of the screen
                case 2:
                    enemyPosition = new Vector2(GraphicsDevice.PresentationParameters.BackBufferWidth, (((Game1)(this.Game)).rnd.Next(0, this.Game.GraphicsDevice.PresentationParameters.BackBufferHeight - frameSize.Y)));
                    enemySpeed = new Vector2((-((Game1)(this.Game)).rnd.Next(enemyMinSpeed, enemyMaxSpeed)), 0);
                    break;

                //The fourth last path is a another straight line but is beween the first and second
                case 3:
                    enemyPosition = new Vector2(GraphicsDevice.PresentationParameters.BackBufferWidth, (((Game1)(this.Game)).rnd.Next(0, this.Game.GraphicsDevice.PresentationParameters.BackBufferHeight - frameSize.Y) + 20));
                    enemySpeed = new Vector2((-((Game1)(this.Game)).rnd.Next(enemyMinSpeed, enemyMaxSpeed)), 0);
                    break;
            }

            //Make a few enemy sprites
            int randomNumber = ((Game1)(this.Game)).rnd.Next(100);
            // randomNumber is 0 to 99, so a value below likelihoodAutomated means a cupcake with
            // that percent chance; at level 10's 20, four spawns in five are cleavers.
            if (randomNumber < likelihoodAutomated)
            {
                // ContentManager caches loaded assets by name, so loading here on each spawn
                // returns the same texture after the first load.
                spriteList.Add(new AutomatedSprite(Game.Content.Load<Texture2D>(@"Images/Game cupcake"), enemyPosition, new Point(100, 90), 10, new Point(0, 0), new Point(1, 1), enemySpeed, "Cupcake", 1f));
            }
            else
            {
                //Some enemy sprites will follow the player by tracking them with their path
                spriteList.Add(new Enemy_Sprite(Game.Content.Load<Texture2D>(@"Images/Cleaver"), enemyPosition, new Point(130, 57), 10, new Point(0, 0), new Point(1, 1), enemySpeed, "Cleaver", this, 5f));
            }
        }


        /// <summary>
        /// This method will draw the player sprite and then every enemy sprite in the list.
        /// </summary>
        /// <param name="gameTime">Snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            //AlphaBlend for drawing if the sprite is covered
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

            // FrontToBack sorts by each sprite's layer depth, so the order of these calls does not
            // decide which sprite is drawn on top.
            player.Draw(gameTime, spriteBatch);
            foreach (Sprite sprite in spriteList)
            {
                sprite.Draw(gameTime, spriteBatch);

            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// This will create the sprite batch and load the player sprite.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            // The player's speed of 6 holds only until the first level-1 spawn sets it to 10.
            player = new User_ControlledSprite(Game.Content.Load<Texture2D>(@"Images/RdFlying"),
                Vector2.Zero, new Point(106, 96), 10, new Point(0, 0), new Point(16, 1), new Vector2(6f, 6f),
                "pony", 1f);
            base.LoadContent();
        }


        /// <summary>
        /// The player will gain a new life and then when he/she plays the game after that same level again,
        /// they will not gain any new lives.
        /// </summary>
        public void GainLife()
        {
            // Adds a life only on the first call since lifeCount was last cleared; the count keeps
            // rising on every call, so later calls add nothing.
            if (lifeCount == 0)
                ((Game1)Game).currentLives++;
            if (lifeCount >= 0)
                lifeCount++;
        }
    }
}
