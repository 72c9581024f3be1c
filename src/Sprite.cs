using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Collision
{
    /// <summary>
    /// The base of every sprite: an animated frame of a sprite sheet at a position, with the
    /// rectangle it collides with. Movement is left to the subclasses through direction.
    /// </summary>
    public abstract class Sprite
    {
        Texture2D textureImage;
        protected Point frameSize;
        Point currentFrame;
        Point sheetSize;
        int collisionOffset;
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame;
        const int defaultMillisecondsPerFrame = 16;
        protected float scale = 1;
        public Vector2 speed;
        public Vector2 position;
        public string collisionCueName { get; private set; }

        /// <summary>
        /// How far the sprite moves each frame.
        /// </summary>
        public abstract Vector2 direction { get; }

        public Sprite(Texture2D textureImage, Vector2 position, Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, float scale)
            : this(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, collisionCueName, defaultMillisecondsPerFrame, scale)
        {
        }

        public Sprite(Texture2D textureImage, Vector2 position, Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int millisecondsPerFrame)
            : this(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, collisionCueName, millisecondsPerFrame, 1f)
        {
        }

        public Sprite(Texture2D textureImage, Vector2 position, Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int millisecondsPerFrame, float scale)
        {
            this.textureImage = textureImage;
            this.position = position;
            this.frameSize = frameSize;
            this.collisionOffset = collisionOffset;
            this.currentFrame = currentFrame;
            this.sheetSize = sheetSize;
            this.speed = speed;
            this.collisionCueName = collisionCueName;
            this.millisecondsPerFrame = millisecondsPerFrame;
            this.scale = scale;
        }//end constructor

        public Vector2 GetPosition
        {
            get { return position; }
        }

        /// <summary>
        /// The drawn rectangle less collisionOffset on each side.
        /// </summary>
        public Rectangle collisionRect
        {
            get
            {
                return new Rectangle((int)position.X + collisionOffset, (int)position.Y + collisionOffset,
                    (int)(frameSize.X * scale) - collisionOffset * 2, (int)(frameSize.Y * scale) - collisionOffset * 2);
            }
        }

        /// <summary>
        /// True once the drawn sprite lies wholly outside the window.
        /// </summary>
        public bool IsOutOfBounds(Rectangle clientRect)
        {
            return position.X < -frameSize.X * scale || position.X > clientRect.Width ||
                position.Y < -frameSize.Y * scale || position.Y > clientRect.Height;
        }

        /// <summary>
        /// Steps the current frame along the sheet every millisecondsPerFrame, across then down,
        /// wrapping to the first frame.
        /// </summary>
        public virtual void Update(GameTime gameTime, Rectangle clientBounds)
        {
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                timeSinceLastFrame = 0;
                ++currentFrame.X;
                if (currentFrame.X >= sheetSize.X)
                {
                    currentFrame.X = 0;
                    ++currentFrame.Y;
                    if (currentFrame.Y >= sheetSize.Y)
                        currentFrame.Y = 0;
                }
            }
        }//end Update

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(textureImage, position,
                new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y),
                Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }//end Draw
    }//end Class
}//end Namespace
