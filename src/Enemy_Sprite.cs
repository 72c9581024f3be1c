/*
 * Moves an enemy by a fixed step each frame: direction returns the inherited speed vector
 * unchanged, and Update adds it to position before the base Sprite update runs. The two
 * constructors differ only in whether a frame interval is passed to the base, and both keep the
 * given SpriteManager.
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
    class Enemy_Sprite : Sprite
    {
        /// <summary>
        /// Reference to the manager passed in; set by both constructors.
        /// </summary>
        private SpriteManager spriteManager;

        /// <summary>
        /// Enemies take no input, so their direction is just the constant speed, for example (3, 0)
        /// moves 3 px right per frame.
        /// </summary>
        public override Vector2 direction
        {
            get
            {
                return speed;
                
            }//end get
        }//end direction

        
        public Enemy_Sprite(Texture2D textureImage, Vector2 position, 
                        Point frameSize, int collisionOffset, Point currentFrame,
                        Point sheetSize, Vector2 speed, String collisionCueName, SpriteManager spriteManager, float scale) 
                        :base(textureImage, position, frameSize, collisionOffset, 
                        currentFrame, sheetSize, speed, collisionCueName, scale)
        {
            this.spriteManager = spriteManager;
        }//end constructor


        public Enemy_Sprite(Texture2D textureImage, Vector2 position,
                        Point frameSize, int collisionOffset, Point currentFrame, 
                        Point sheetSize, Vector2 speed, int millisecondsPerFrame, 
                        String collisionCueName, SpriteManager spriteManager, float scale)
                        : base(textureImage, position, frameSize, collisionOffset, 
                        currentFrame, sheetSize, speed, collisionCueName,millisecondsPerFrame, scale)
        {
            this.spriteManager = spriteManager;
        }//end constructor
        

        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            // Moving before base.Update means the base update sees the position for this frame;
            // there is no clamping, so enemies can leave the window.
            position += direction;
            base.Update(gameTime, clientBounds);
        }//end Update

    }//end Class
}//end Namespace
