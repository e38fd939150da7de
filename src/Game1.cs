/*
 * Sets up the window from the config, loads every subsystem once, then on each tick routes update
 * and draw by GameStateManager.state between the menu and the fight. Update derives two time
 * steps: realTime, and frameTime, which drops to a quarter while GameStateManager.slowTime is
 * positive and is the step the fight runs on. In a fight, Draw builds the picture back to front:
 * map blood is prepared, then come the background, map blood, back particles, fighters and front
 * particles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProjectFight.audio;
using ProjectFight.background;
using ProjectFight.character;
using ProjectFight.character.def;
using ProjectFight.config;
using ProjectFight.director;
using ProjectFight.menu;
using ProjectFight.particles;
using ProjectFight.TextureSheet;
using ProjectTower;

namespace ProjectFight {
    public class Game1 : Game {
        /// <summary>
        /// Seconds since the last update.
        /// </summary>
        public static float realTime;
        /// <summary>
        /// The game's time step: realTime, slowed while GameStateManager.slowTime runs.
        /// </summary>
        public static float frameTime;
        /// <summary>
        /// A 1x1 white texture made in LoadContent, so a draw tinted with any colour fills its
        /// rectangle with that colour.
        /// </summary>
        public static Texture2D nullTex;

        /// <summary>
        /// At 60 updates a second, realTime of about 0.0167 becomes a frameTime of about 0.0042
        /// while slow time runs.
        /// </summary>
        const float SLOW_RATE = 0.25f;

        GraphicsDeviceManager graphics;

        public Game1() {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // Must come before the back-buffer settings, which read its display values; Program
            // writes the config back after Run returns.
            ConfigMgr.Read();
            graphics.PreferredBackBufferWidth = ConfigMgr.displayWidth;
            graphics.PreferredBackBufferHeight = ConfigMgr.displayHeight;
            // Only the value 1 turns on full screen.
            graphics.IsFullScreen = ConfigMgr.fullScreen == 1;
            // Set here so that LoadContent's ScrollManager.Update can scale cannedDepth by the
            // screen height.
            ScrollManager.screenSize = new Vector2(ConfigMgr.displayWidth, ConfigMgr.displayHeight);
        }

        protected override void LoadContent() {
            SpriteTools.sprite = new SpriteBatch(GraphicsDevice);
            nullTex = new Texture2D(GraphicsDevice, 1, 1);
            nullTex.SetData(new[] { Color.White });
            menu.levels.MenuLevel.font = Content.Load<SpriteFont>("fonts/menu");

            // Textures must load before ParticleManager.Init, which looks up the particles sheet
            // by name.
            Textures.LoadContent(Content);
            BackgroundMgr.LoadContent(Content);
            BackgroundMgr.Init();
            Sound.Init(Content);
            MapBlood.Init(Content);
            MapBlood.CreateTarg(GraphicsDevice);
            CharDefMgr.Init();
            Roster.Init();
            CharMgr.Init();
            GameStateManager.Init();
            ParticleCatalog.Init();
            ParticleManager.Init();
            MenuMgr.Init();
            // Fills cannedDepth[0] from the default zoom, so drawing has a scale before the first
            // fight tick.
            ScrollManager.Update();

            GameStateManager.state = GameStateManager.STATE_MENU;
        }

        protected override void Update(GameTime gameTime) {
            realTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            frameTime = GameStateManager.slowTime > 0f ? realTime * SLOW_RATE : realTime;

            KeyboardMgr.Update();
            // Quits from any state, menu or fight.
            if (KeyboardMgr.ks.IsKeyDown(Keys.Escape) || GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) {
                Exit();
            }
            Sound.Update();

            switch (GameStateManager.state) {
                case GameStateManager.STATE_MENU:
                    MenuMgr.Update();
                    break;
                case GameStateManager.STATE_PLAYING:
                    GameStateManager.Update();
                    CharMgr.Update(frameTime);
                    ParticleManager.Update();
                    MapDirector.Update();
                    // Runs last, so a zoom change made earlier in the tick reaches cannedDepth
                    // before this frame's draw.
                    ScrollManager.Update();
                    break;
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime) {
            switch (GameStateManager.state) {
                case GameStateManager.STATE_MENU:
                    MenuMgr.Draw();
                    break;
                case GameStateManager.STATE_PLAYING:
                    MapBlood.Prepare(GraphicsDevice);
                    // Points drawing back at the back buffer after MapBlood.Prepare, before
                    // anything visible is drawn.
                    GraphicsDevice.SetRenderTarget(null);
                    SpriteTools.BeginAlpha();
                    BackgroundMgr.DrawBack(1f, 1f, 1f);
                    // The batch is ended before MapBlood.Draw, which takes the device rather than
                    // drawing inside this batch.
                    SpriteTools.End();
                    MapBlood.Draw(GraphicsDevice);
                    // Begins its own batch, so it is called between batches; these particles land
                    // behind the fighters.
                    ParticleManager.DrawBack();
                    SpriteTools.BeginAlpha();
                    CharMgr.Draw();
                    SpriteTools.End();
                    ParticleManager.Draw();
                    break;
            }
            base.Draw(gameTime);
        }
    }
}
