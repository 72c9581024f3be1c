/*
 * Moves the player from live input. direction combines the arrow keys and player one's left
 * thumbstick into a vector scaled by speed. Update adds that vector to position and clamps the
 * sprite inside the window before the base Sprite update runs. The constructors forward either a
 * scale or a frame interval to the base.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Collision
{
    public class User_ControlledSprite : Sprite
    {
    
        public User_ControlledSprite(Texture2D textureImage, Vector2 position, 
                        Point frameSize, int collisionOffset, Point currentFrame,
                        Point sheetSize, Vector2 speed, String collisionCueName, float scale)
                        :base(textureImage, position, frameSize, collisionOffset, 
                        currentFrame, sheetSize, speed, collisionCueName, scale)
        {
        }//end constructor

        public User_ControlledSprite(Texture2D textureImage, Vector2 position, 
                        Point frameSize, int collisionOffset, Point currentFrame,
                        Point sheetSize, Vector2 speed, String collisionCueName, int millisecondsPerFrame)
                        : base(textureImage, position, frameSize, collisionOffset,
                        currentFrame, sheetSize, speed, collisionCueName, millisecondsPerFrame)
        {
        }//end constructor


        /// <summary>
        /// Each arrow key adds ±1 on its axis, so opposite keys cancel. Thumbstick values then add
        /// on top, so Right held with the stick at 0.5 gives X = 1.5.
        /// </summary>
        public override Vector2 direction
        {
            get
            {

                Vector2 inputDirection = Vector2.Zero;

                // * Keyboard Input*
                if (Keyboard.GetState().IsKeyDown(Keys.Left) == true)
                    (inputDirection.X)--;

                if (Keyboard.GetState().IsKeyDown(Keys.Right) == true)
                    (inputDirection.X)++;

                if (Keyboard.GetState().IsKeyDown(Keys.Up) == true)
                    (inputDirection.Y)--;

                if (Keyboard.GetState().IsKeyDown(Keys.Down) == true)
                    (inputDirection.Y)++;


                // **Gamepad Input**
                GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);

                if (gamePadState.ThumbSticks.Left.X != 0)
                    (inputDirection.X) += gamePadState.ThumbSticks.Left.X;

                if (gamePadState.ThumbSticks.Left.Y != 0)
                    (inputDirection.Y) -= gamePadState.ThumbSticks.Left.Y;


                // Vector2 times Vector2 multiplies per component, so input (1, -1) with speed (4,
                // 3) moves (4, -3) px per frame.
                return (inputDirection * speed);
            }//end get
        }//end direction


        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            // The position is moved first and then clamped, so a step that crosses an edge is cut
            // back to that edge within the same frame.
            position += direction;

            //top
          
                if (position.X < 0)
                    position.X = 0;
            

           
                if (position.Y < 0)
                    position.Y = 0;
            

            //bottom
          
                if (position.X > (clientBounds.Width - frameSize.X))
                    position.X = clientBounds.Width - frameSize.X;
            

            
                if (position.Y > (clientBounds.Height - frameSize.Y))
                    position.Y = clientBounds.Height - frameSize.Y;
            
 

            base.Update(gameTime, clientBounds);
        }//end Update
    }//end Class
}//end Namespace
