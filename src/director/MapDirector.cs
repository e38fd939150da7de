/*
 * Moves the camera each frame. It ticks the quake and blood, then eases toward a point 230 above
 * the fighters' midpoint at zoom -8, or, once RoundMgr reports a final winner, toward 150 above
 * that fighter at zoom -5.
 */
using Microsoft.Xna.Framework;

namespace ProjectFight.director {
    public class MapDirector {
        public static void Update() {
            QuakeManager.Update();
            MapBlood.Update();

            Vector2 target = (character.CharMgr.character[0].loc + character.CharMgr.character[1].loc) / 2f;
            target.Y -= 230f;

            float zoomTarget = -8f;

            int w = round.RoundMgr.GetFinalWinner();
            if(w>-1) {
                target = character.CharMgr.character[w].loc + new Vector2(0f, -150f);
                zoomTarget = -5f;
            }

            // Closes the fraction frameTime*2 of the gap per frame; at a frameTime of 0.016 that
            // is 3.2%.
            ScrollManager.scroll += (target - ScrollManager.scroll) * Game1.frameTime * 2f;
            
            if (QuakeManager.quake > 0f) {
                ScrollManager.scroll += ProjectTower.Rand.GetRandomVec2(-1f, 1f, -1f, 1f) * QuakeManager.quake * 10f;
            }

            // The clamp comes after the shake, so the shake cannot push the camera past ±500.
            if (ScrollManager.scroll.X<-500f) {
                ScrollManager.scroll.X = -500f;
            }
            if (ScrollManager.scroll.X > 500f) {
                ScrollManager.scroll.X = 500f;
            }
            
            ScrollManager.zoom += (zoomTarget - ScrollManager.zoom) * Game1.frameTime;
        }
    }
}
