/*
 * Runs a three-state loop (Start, InGame, GameOver) that switches a SpriteManager component on and
 * off, plays voice clips and music, draws the HUD and end screens, and keeps a top score in a text
 * file. In Start any key begins play, lives reaching zero moves to GameOver, and Enter there
 * resets the round and returns to Start. AddScore and LivesLost are the public ways to change the
 * score and lives, and the shared count field makes each voice clip play once per round.
 */
#region Using Statements
using System;
using System.Linq;

using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Collision
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region variables
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Added as a game component; its Enabled and Visible flags decide whether the framework
        /// updates and draws it.
        /// </summary>
        SpriteManager spriteManager;

        Texture2D backgroundInGameTexture;

        SoundEffect backgroundMusic;
        SoundEffectInstance backgroundMusicInstance;

        SoundEffect iHateLosing;
        SoundEffectInstance iHateLosingInstance;

        SoundEffect letsGo;
        SoundEffectInstance letsGoInstance;

        SoundEffect myLifeIsRuined;
        SoundEffectInstance myLifeIsRuinedInstance;


        public float Scale = 1.0f;

        public Rectangle Size;
        SpriteFont scoreFont;
        SpriteFont LivesFont;
        public Random rnd { get; private set; }
        public int currentScore { get; set; }
        public int currentLevel { get; set; }
        /// <summary>
        /// Top score loaded by ReadFile; it stays 0 if the file cannot be read. It is compared with
        /// currentScore both for saving and for the new-high-score banner.
        /// </summary>
        private int currentHighScore;
        /// <summary>
        /// Clip sequencer shared by Update and Draw. At 0 the start clip has not yet played, and on
        /// the end screens Draw raises it every frame, firing a clip when it equals 3 or 5.
        /// </summary>
        int count = 0;

        Texture2D backgroundStartGameTexture;
        Texture2D backgroundGameOverByCupCakesTexture;
        Texture2D backgroundGameOverByCleaverTexture;



        GameState currentGameState = GameState.Start;
        public bool killedByCleaver = false; //use this to check if player was killed by cleaver
        public int currentLives = 3;
        /// <summary>
        /// Set once the player restarts from an end screen; it switches Start to the timed key
        /// check.
        /// </summary>
        bool secondPlay = false;
        /// <summary>
        /// Millisecond accumulator shared by the replay Start branch and the InGame branch, reset
        /// each time it passes gamePause.
        /// </summary>
        int timeSinceLastFrame = 0;
        int gamePause = 100;
        #endregion

        #region Highscore Saving Methods
        /// <summary>
        /// Overwrites TopScore.txt in the user's Personal folder with the score as bare digits, the
        /// format ReadFile parses. It does not change currentHighScore, so in GameOver it is called
        /// on every frame while the score beats the loaded value.
        /// </summary>
        public void SaveFile()
        {
            String docPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            using (StreamWriter outputFile = new StreamWriter(docPath + "\\TopScore.txt"))
            {

                outputFile.Write(currentScore);


            }
        }
        /// <summary>
        /// Parses every line as an integer, so the last line wins. A missing file or a non-numeric
        /// line throws, the exception is printed to the console, and currentHighScore keeps the
        /// last value parsed before the failure.
        /// </summary>
        public void ReadFile()
        {
            String docPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            try
            {
                using (StreamReader sr = new StreamReader(docPath + "\\TopScore.txt"))
                {
                    String line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        currentHighScore = Convert.ToInt32(line);

                    }
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Requests fullscreen from the graphics manager and starts with score 0 and level 1.
        /// </summary>
        public Game1()
        {
            rnd = new Random();

            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.IsFullScreen = true;

            currentScore = 0;
            currentLevel = 1;
        }
        enum GameState
        {
            Start,
            InGame,
            GameOver
        }
        #endregion
        #region Initialize
        protected override void Initialize()
        {
            // The manager starts disabled and invisible, so it is neither updated nor drawn until
            // Start sees a key press.
            spriteManager = new SpriteManager(this);
            Components.Add(spriteManager);
            spriteManager.Enabled = false;
            spriteManager.Visible = false;

            base.Initialize();
        }
        #endregion
        #region LoadContent
        protected override void LoadContent()
        {

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            scoreFont = Content.Load<SpriteFont>(@"Fonts\Score");
            LivesFont = Content.Load<SpriteFont>(@"Fonts\Lives");
            backgroundStartGameTexture = Content.Load<Texture2D>(@"Images\Splash");
            backgroundGameOverByCupCakesTexture = Content.Load<Texture2D>(@"Images\Lost");
            backgroundGameOverByCleaverTexture = Content.Load<Texture2D>(@"Images\GameOver");

            backgroundMusic = Content.Load<SoundEffect>(@"Audio\InGameMusic");
            // Each instance is created once, so Update and Draw can play and stop the same voice.
            backgroundMusicInstance = backgroundMusic.CreateInstance();

            iHateLosing = Content.Load<SoundEffect>(@"Audio\i hate losing");
            iHateLosingInstance = iHateLosing.CreateInstance();

            letsGo = Content.Load<SoundEffect>(@"Audio\lets go");
            letsGoInstance = letsGo.CreateInstance();

            myLifeIsRuined = Content.Load<SoundEffect>(@"Audio\my life is ruined");
            myLifeIsRuinedInstance = myLifeIsRuined.CreateInstance();

            backgroundInGameTexture = Content.Load<Texture2D>(@"Images\Background");
        }

        protected override void UnloadContent()
        {
        }
        #endregion
        #region Update and Draw
        protected override void Update(GameTime gameTime)
        {
            switch (currentGameState)
            {
                case GameState.Start:

                    // Reloads the top score on every Start frame, so a score saved during the last
                    // GameOver becomes the displayed top score.
                    ReadFile();
                    // After a restart, keys are polled only once more than gamePause ms have built
                    // up, and killedByCleaver is cleared for the new round. On the first run, any
                    // key starts play at once.
                    if (secondPlay)
                    {
                        killedByCleaver = false;
                        timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                        if (timeSinceLastFrame > gamePause)
                        {
                            timeSinceLastFrame = 0;

                            if (Keyboard.GetState().GetPressedKeys().Length > 0)
                            {
                                // count is 0 only after a reset, so the start clip plays once per
                                // round and count becomes 1.
                                if (count == 0) letsGo.Play();
                                count++;
                                currentGameState = GameState.InGame;
                                // Enabling here lets base.Update at the end of this method update
                                // the manager in this same frame.
                                spriteManager.Enabled = true;
                                spriteManager.Visible = true;
                            }
                        }
                    }
                    else
                    {
                        if (Keyboard.GetState().GetPressedKeys().Length > 0)
                        {
                            if (count == 0) letsGo.Play();
                            if (count > 0 || count < 2) count++;
                            currentGameState = GameState.InGame;
                            spriteManager.Enabled = true;
                            spriteManager.Visible = true;
                        }
                    }

                    break;
                case GameState.InGame:
                    // Whenever more than 100 ms have built up, Play is issued again on the
                    // non-looping music instance, which starts it again after it has stopped.
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                    if (timeSinceLastFrame > gamePause)
                    {
                        timeSinceLastFrame = 0;
                        backgroundMusicInstance.Play();
                    }
                    break;
                case GameState.GameOver:
                    backgroundMusicInstance.Stop();
                    // The save compares against the top score read at the last Start.
                    if (currentScore > currentHighScore) SaveFile();

                    if (Keyboard.GetState().IsKeyDown(Keys.Enter))
                    {
                        currentLives = 3;
                        currentScore = 0;
                        spriteManager.enemyMinSpeed = 2;
                        spriteManager.enemyMaxSpeed = 6;

                        // Setting count back to 0 lets the start clip play again and lets the
                        // end-screen clips fire at 3 or 5 in the next game over.
                        count = 0;
                        // RemoveAt(i) followed by i-- keeps i at 0, so the first element is
                        // removed until Count() reaches 0 and the list is empty.
                        for (int i = 0; i < spriteManager.spriteList.Count(); i++)
                        {
                            spriteManager.spriteList.RemoveAt(i);
                            i--;
                        }

                        spriteManager.player.position.X = 0;
                        spriteManager.player.position.Y = 0;

                        secondPlay = true;
                        currentGameState = GameState.Start;
                    }
                    break;
            }

            // Both exit checks run in every state.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            KeyboardState keyboardState = Keyboard.GetState();
            if (keyboardState.IsKeyDown(Keys.Escape))
                this.Exit();

            // Only exactly zero ends the game. Because this runs after the switch, the GameOver
            // branch of Update starts on the next frame.
            if (currentLives == 0)
            {
                currentGameState = GameState.GameOver;
                spriteManager.Enabled = false;
                spriteManager.Visible = false;
            }

            base.Update(gameTime);
        }


        protected override void Draw(GameTime gameTime)
        {
            switch (currentGameState)
            {
                case GameState.Start:
                    spriteBatch.Begin();
                    // The splash image is stretched to the window size.
                    spriteBatch.Draw(backgroundStartGameTexture, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height), Color.White);

                    spriteBatch.End();
                    break;
                case GameState.InGame:

                    GraphicsDevice.Clear(Color.CornflowerBlue);

                    spriteBatch.Begin();

                    spriteBatch.Draw(backgroundInGameTexture, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height), Color.White);

                    spriteBatch.DrawString(scoreFont, "Lives: " + currentLives, new Vector2(10, 10), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(scoreFont, "you are on level: " + currentLevel, new Vector2(10, 40), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                    // These are placed at fixed offsets from the window width (140 and 270 px),
                    // not by measured text width.
                    spriteBatch.DrawString(LivesFont, "Score: " + currentScore, new Vector2(Window.ClientBounds.Width - 140, 10), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(LivesFont, "Current Top Score: " + currentHighScore, new Vector2(Window.ClientBounds.Width - 270, 40), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    spriteBatch.End();

                    // The HUD batch ends before base.Draw, so the components it draws appear on
                    // top of the background and HUD.
                    base.Draw(gameTime);
                    break;
                case GameState.GameOver:

                    spriteBatch.Begin();
                    // killedByCleaver picks the end screen and clip; it is cleared in Start before
                    // the next round.
                    if (killedByCleaver)
                    {
                        // count enters GameOver at 1 and rises by one per drawn frame, so it
                        // equals 3 only on the third frame and the clip fires once.
                        if (count == 3) myLifeIsRuinedInstance.Play();
                        if (count > 3 || count < 5) count++;

                        spriteBatch.Draw(backgroundGameOverByCleaverTexture, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height), Color.White);

                        // Because the test is >=, a score equal to the loaded top score, including
                        // 0 against 0, also shows the banner.
                        if (currentScore >= currentHighScore)
                        {
                            string str = "YOU HAVE REACHED A NEW HIGH SCORE!";
                            spriteBatch.DrawString(scoreFont, str, new Vector2(Window.ClientBounds.Width / 2 - 15 - scoreFont.MeasureString(str).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(str).Y / 2 + 180), Color.White);
                        }
                        // The score is shown times 100, so a score of 7 reads as 700.
                        string score = "You saved ONLY " + (currentScore * 100) + " lives and have been made into cupcakes!!";
                        spriteBatch.DrawString(scoreFont, score, new Vector2(Window.ClientBounds.Width / 2 - 15 - scoreFont.MeasureString(score).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(score).Y / 2 + 210), Color.White);

                        string str1 = "(Press ENTER to Play again)";
                        spriteBatch.DrawString(scoreFont, str1, new Vector2(Window.ClientBounds.Width / 2 - scoreFont.MeasureString(str1).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(str1).Y / 2 + 240), Color.White);

                        string str2 = "(Press Escape to exit)";
                        spriteBatch.DrawString(scoreFont, str2, new Vector2(Window.ClientBounds.Width / 2 - scoreFont.MeasureString(str2).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(str2).Y / 2 + 270), Color.White);
                    }
                    else
                    {
                        // Same sequencing as the cleaver screen, but the clip fires on the fifth
                        // frame, when count reaches 5.
                        if (count == 5) iHateLosingInstance.Play();
                        if (count > 5 || count < 7) count++;

                        spriteBatch.Draw(backgroundGameOverByCupCakesTexture, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height), Color.White);

                        if (currentScore >= currentHighScore)
                        {
                            string str = "YOU HAVE REACHED A NEW HIGH SCORE!";
                            spriteBatch.DrawString(scoreFont, str, new Vector2(Window.ClientBounds.Width / 2 - 15 - scoreFont.MeasureString(str).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(str).Y / 2 + 210), Color.Black);
                        }



                        string str1 = "You saved ONLY " + (currentScore * 100) + " lives";
                        spriteBatch.DrawString(scoreFont, str1, new Vector2(Window.ClientBounds.Width / 2 - scoreFont.MeasureString(str1).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(str1).Y / 2 + 240), Color.Black);

                        string str2 = "(Press ENTER to Play again)";
                        spriteBatch.DrawString(scoreFont, str2, new Vector2(Window.ClientBounds.Width / 2 - scoreFont.MeasureString(str2).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(str2).Y / 2 + 270), Color.Black);

                        string str3 = "(Press Escape to exit)";
                        spriteBatch.DrawString(scoreFont, str3, new Vector2(Window.ClientBounds.Width / 2 - scoreFont.MeasureString(str3).X / 2, Window.ClientBounds.Height / 2 - scoreFont.MeasureString(str3).Y / 2 + 300), Color.Black);

                    }

                    spriteBatch.End();

                    break;
            }

        }

        #endregion
        #region playerControls
        public void AddScore(int score)
        {
            currentScore += score;
        }
        /// <summary>
        /// Update ends the game only when the result is exactly 0.
        /// </summary>
        public void LivesLost(int Lives)
        {
            currentLives -= Lives;
        }
        #endregion

        /// <summary>
        /// Creates a new looping instance and plays it. The instance is neither returned nor
        /// stored, so nothing here can stop it.
        /// </summary>
        protected static void LoopSound(SoundEffect soundEffect)
        {


            SoundEffectInstance soundEffectInstance = soundEffect.CreateInstance();

            soundEffectInstance.IsLooped = true;
            soundEffectInstance.Play();
        }

    }
}
