#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using ProjectFight.character.def;
using ProjectFight.TextureSheet;
using ProjectFight.particles;
using xCharEdit;
#endregion

namespace ProjectFight.character
{
	public class Character {
        public int ID;
        public float maxHP = 100;
        /// <summary>
        /// A pointer to the update class.
        /// </summary>
        public CharUpdate update;
        /// <summary>
        /// A pointer to the script class.
        /// </summary>
        public CharScript script;
        /// <summary>
        /// A pointer to the anim class.
        /// </summary>
        public CharAnim anim;
        /// <summary>
        /// A pointer to the vox class.
        /// </summary>
        public CharVox vox;
        /// <summary>
        /// A pointer to the keys class.
        /// </summary>
        public CharKeys keys;
        /// <summary>
        /// A pointer to the triggers class.
        /// </summary>
        public CharTrigs trigs;
        /// <summary>
        /// A pointer to the draw class.
        /// </summary>
        public CharDraw draw;
        /// <summary>
        /// A pointer to the rects class.
        /// </summary>
        public CharRects rect;

        /// <summary>
        /// Current state of the player.
        /// </summary>
        public int state;
        /// <summary>
        /// Current location of the player.
        /// </summary>
        public Vector2 loc;
        /// <summary>
        /// Current trajectory of the player.
        /// </summary>
        public Vector2 traj;
        /// <summary>
        /// How the player is currently falling.
        /// </summary>
        public bool floating;
        /// <summary>
        /// The character's character definition index.
        /// </summary>
        public int defIdx;
        public const int STATE_GROUND = 0;
        public const int STATE_AIR = 1;
        public bool ethereal;
        public float dyingFrame;
        public int face;
        public const int FACE_RIGHT = 1;
        public const int FACE_LEFT = 0;
        public float scale;
        public bool exists;
        public float hp;
        public int gamepadIdx;

        /// <summary>
        /// The helper objects are built once here, but the character stays inactive (exists false)
        /// until Init is called.
        /// </summary>
        public Character(int ID) {
            this.ID = ID;
            //make the classes
            update = new CharUpdate(this);
            script = new CharScript();
            anim = new CharAnim(this);
            vox = new CharVox(this);
            keys = new CharKeys(this);
            trigs = new CharTrigs(this);
            draw = new CharDraw(this);
            rect = new CharRects(this);

            scale = 1.0f;

            exists = false;
        }

        /// <summary>
        /// Can be called again to respawn. It resets hp to maxHP and the animation to idle.
        /// </summary>
        public void Init(Vector2 loc, int face, int defIdx, string texture, string dmgTexture, string weapon, string dmgWeapon, int gamepadIdx) {
            exists = true;
            //Save variables
            this.loc = loc;
            this.face = face;
            this.defIdx = defIdx;
            this.hp = this.maxHP;
            dyingFrame = 0f;
            //Get reference indexes of all textures used
            draw.texIdx      = Textures.GetTextureIdx(texture);
            draw.dmgTexIdx   = Textures.GetTextureIdx(dmgTexture);
            draw.weapTexIdx  = Textures.GetTextureIdx(weapon);
            draw.dmgWeapTexIdx = Textures.GetTextureIdx(dmgWeapon);
            //Set the player to idle pose
            anim.SetAnimation("idle");
            //Indicate which gamepad (if any) the player is using
            this.gamepadIdx = gamepadIdx;
        }

        internal void SetJump(int p) {
            // Screen y grows downward, so a negative value moves the character upward.
            traj.Y = -p;
            state = STATE_AIR;
        }

        internal void JoyJump() {
        }
        
        /// <summary>
        /// Allows the character to update itself.
        /// </summary>
        /// <param name="frameTime">Time elapsed since the last frame.</param>
        internal void Update(float frameTime) {
            keys.Update(gamepadIdx);
            script.UpdateGotos(this, keys);
            //Run character's update
            update.Update(frameTime);
            //Run the animator
            anim.Update(frameTime);
            //Make sure rects are correct
            rect.Update();
        }

        internal void Draw() {
            xCharEdit.Character.CharDef charDef = CharDefMgr.charDefList[defIdx];
            int anim = this.anim.anim;
            int key = this.anim.key;

            // The shadow is pinned to y 0, the ground line, under the character's x position.
            Vector2 shadowLoc = ScrollManager.GetScreenLoc(new Vector2(loc.X, 0), 0);
            Vector2 charLoc = ScrollManager.GetScreenLoc(loc, 0);
            // Local variable that shadows the field. It combines the character's own scale with
            // the parallax depth.
            float scale = this.scale * ScrollManager.cannedDepth[0];
            float shadowAlpha = 1.0f;
            // Negative y means airborne, and the shadow fades by 1 for every 100 units of height.
            // At y -50 alpha is 0.5, and at -100 or higher the shadow is not drawn.
            if (loc.Y < 0) {
                shadowAlpha += loc.Y / 100;
            }
            if (shadowAlpha > 0) {
                // Horizontal stretch of 3:1 makes the sprite a flat ellipse at half opacity.
                Textures.tex[ParticleManager.spritesTexIdx].Draw(shadowLoc, 0, new Vector2(3f, 1f) * ScrollManager.cannedDepth[0], 0, 0, 0, 0, 0.5f * shadowAlpha);
            }

            int fromFrame = 0;

            //interpolate between two key frames
            if (charDef.GetAnimation(anim).GetKeyFrame(key).lerp) {
                fromFrame = charDef.GetAnimation(anim).GetKeyFrame(key).frameRef;
                // A negative frameRef would be an invalid frame, so it is clamped to frame 0.
                if (fromFrame < 0) {
                    fromFrame = 0;
                }
                int toKey = key + 1;
                // A key with zero duration marks the end of the animation, so interpolation wraps
                // back to the first key.
                if (charDef.GetAnimation(anim).GetKeyFrame(toKey).duration <= 0) {
                    toKey = 0;
                }
                // face is 1 for right and 0 for left, so 1 - face flips the sprite when the
                // character faces left.
                draw.DrawCharacter(charLoc, scale, 1-face, fromFrame, true, 1.0f, charDef, false, false, charDef.GetAnimation(anim).GetKeyFrame(toKey).frameRef);
            //Draw from just a key frame
            } else {
                fromFrame = charDef.GetAnimation(anim).GetKeyFrame(key).frameRef;
                if (fromFrame < 0) {
                    fromFrame = 0;
                }
                draw.DrawCharacter(charLoc, scale, 1 - face, fromFrame, true, 1.0f, -1);
            }
        }
	}
}
