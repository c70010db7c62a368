using UnityEngine;

namespace Play
{
    // The animator controllers of the stage: the states, parameters and events the scripts wait for.
    public static class StageAnimators
    {
        // XCSpider: walks; ShouldAttack starts the attack; the attack ends in Dead, where the spider
        // blows itself up on the player. IsAllure (the allure bullet) turns it to the lure.
        public static AnimatorController Spider()
        {
            AnimatorController c = new AnimatorController();
            c.AddState("Base Layer.Walk", 1f, true);
            c.AddState("Base Layer.Attack", 1f);
            c.AddState("Base Layer.Dead", 0.5f);
            c.AddState("Base Layer.Allure", 1f, true);
            c.AddTransition("Base Layer.Walk", "Base Layer.Attack", a => a.GetBool("ShouldAttack"));
            c.AddTransition("Base Layer.Attack", "Base Layer.Dead", null, true);
            c.AddTransition("Base Layer.Walk", "Base Layer.Allure", a => a.GetBool("IsAllure"));
            return c;
        }

        // XCTank: drives forward; IsBack drives it backward, and back again when cleared.
        public static AnimatorController Tank()
        {
            AnimatorController c = new AnimatorController();
            c.AddState("Base Layer.TankForward", 1f, true);
            c.AddState("Base Layer.TankBack", 1f, true);
            c.AddTransition("Base Layer.TankForward", "Base Layer.TankBack", a => a.GetBool("IsBack"));
            c.AddTransition("Base Layer.TankBack", "Base Layer.TankForward", a => !a.GetBool("IsBack"));
            return c;
        }

        // LogoAnimationListener: the stage's logo waits, moves up on PostionUp and, at the end of
        // that move, calls AnimationFinished.
        public static AnimatorController Logo()
        {
            AnimatorController c = new AnimatorController();
            c.AddState("Base Layer.Idle", 1f, true);
            c.AddState("Base Layer.PositionUp", 1f);
            c.AddTransition("Base Layer.Idle", "Base Layer.PositionUp", a => a.GetBool("PostionUp"));
            c.AddEvent("Base Layer.PositionUp", 1f, "AnimationFinished");
            return c;
        }
    }
}
