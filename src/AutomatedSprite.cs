using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Collision
{
    /// <summary>
    /// A sprite that moves on its own in a straight line at its speed.
    /// </summary>
    class AutomatedSprite : Sprite
    {
        /// <summary>
        /// Matches direction to speed to the rate of the speed
        /// </summary>
        public override Vector2 direction
        {
            // Direction is the speed itself, so each Update moves the sprite by exactly speed:
            // (-3, 0) moves it 3 pixels left per frame.
            get { return speed; }
        }

        /// <summary>
        /// Creates a new automated sprite with the given scale
        /// </summary>
        /// <param name="textureImage">The texture image of the sprite</param>
        /// <param name="position">The postion of where it is currently</param>
        /// <param name="frameSize">The frame size of the sprite</param>
        /// <param name="collisionOffset">The collision in other words offset of the sprite</param>
        /// <param name="currentFrame">This is the current frame of each sprite</param>
        /// <param name="sheetSize">The sheet size of all frames</param>
        /// <param name="speed">The speed of the sprite</param>
        /// <param name="collisionCueName">The collision cue of the enemies and sprite</param>
        /// <param name="scale">Sets its scale</param>
        public AutomatedSprite(Texture2D textureImage, Vector2 position, Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, float scale)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, collisionCueName, scale)
        {
        }

        /// <summary>
        /// Creates a new automated sprite from a whole number value
        /// </summary>
        /// <param name="textureImage">The texture image of the sprite</param>
        /// <param name="position">The postion of the sprite</param>
        /// <param name="frameSize">The frame size of the sprite</param>
        /// <param name="collisionOffset">The collision offset of the sprite</param>
        /// <param name="currentFrame">The current sprite</param>
        /// <param name="sheetSize">The sheet size of all frames</param>
        /// <param name="speed">The speed of the sprite</param>
        /// <param name="collisionCueName">The collision cue name of the sprite</param>
        /// <param name="millisecondsPerFrame"></param>
        public AutomatedSprite(Texture2D textureImage, Vector2 position, Point frameSize,
            int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int millisecondsPerFrame)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize,
            speed, collisionCueName, millisecondsPerFrame)
        {
        }


        /// <summary>
        /// This updates the position of the sprite on the screen and basically shows a constant movement
        /// across the screen
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="clientBounds"></param>
        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            // Movement is per frame, not scaled by gameTime, so at the default 60 frames a second
            // a speed of -3 covers 180 pixels a second, and a slower frame rate slows the sprite.
            position += direction;
            // Position is advanced before the base update runs, so the base class works with this
            // frame's new position.
            base.Update(gameTime, clientBounds);
        }
    }
}
