using Scripts.UI;
using Syvania.Common.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match table as the Match scene file holds it: GameClient on the root "Table", its views
/// under it wired to its serialized fields.
/// </summary>
public static class Table
{
    public static GameClient Build()
    {
        return Kit.Add<GameClient>("Table", null, c =>
        {
            var root = c.gameObject;
            c.PlayerViews = new PlayerView[4];
            c.HandViews = new HandView[4];
            for (var i = 0; i < 4; ++i)
            {
                c.PlayerViews[i] = Kit.Add<PlayerView>("Player" + i, root, v =>
                {
                    v.NickName = Kit.Text("NickName", v.gameObject);
                    v.Timer = Kit.Text("Timer", v.gameObject);
                    v.Chat = Kit.Text("Chat", v.gameObject);
                    v.Emoji = Kit.Image("Emoji", v.gameObject);
                });
                c.HandViews[i] = i == 0 ? c.PlayerHandView = Kit.Add<PlayerHandView>("PlayerHand", root) : Kit.Add<HandView>("Hand" + i, root);
            }
            c.StockView = Kit.Add<StockView>("Stock", root);
            c.PileView = Kit.Add<PileView>("Pile", root);
            c.PotViews = new[] { Kit.Add<PotView>("Pot0", root), Kit.Add<PotView>("Pot1", root) };
            c.PotTakenText = Kit.Text("PotTaken", root);
            c.RunGroupView1 = Kit.Add<RunGroupView>("OurRuns", root, v => v.ScoreText = Kit.Text("Score", v.gameObject));
            c.RunGroupView2 = Kit.Add<RunGroupView>("TheirRuns", root, v => v.ScoreText = Kit.Text("Score", v.gameObject));
            c.ScoreViews = new[] { Score("OurTeam", root), Score("TheirTeam", root) };
            c.firstCardDecisionView = Kit.Add<FirstCardDecisionView>("FirstCardDecision", root, v =>
            {
                v.CardImage = Kit.Image("CardImage", v.gameObject);
                v.Description = Kit.Text("Description", v.gameObject);
                v.KeepButton = Kit.Button("KeepCard", v.gameObject);
                v.ThrowButton = Kit.Button("ThrowCard", v.gameObject);
            }, false);
            Kit.Set(c, "messageView", Kit.Add<MessageView>("Message", root, v => v.Text = Kit.Text("Text", v.gameObject), false));
            c.roundResultWindow = Kit.Add<RoundResultWindow>("RoundResultWindow", root, w => w.TeamTexts = Texts(w), false);
            c.matchResultWindow = Kit.Add<MatchResultWindow>("MatchResultWindow", root, w =>
            {
                w.ResultText = Kit.Text("Result", w.gameObject);
                w.TeamTexts = Texts(w);
                w.MenuButton = Kit.Button("BackToMenu", w.gameObject);
            }, false);
            c.audioEffects = root.AddComponent<AudioSource>();
            c.onWinClip = new AudioClip { name = "win" };
            c.onPlayerTurnClip = new AudioClip { name = "turn" };
            c.RuleSuperEffect = Kit.Obj("RuleSuperEffect", root, false);
        });
    }

    private static ScoreView Score(string name, GameObject root)
    {
        return Kit.Add<ScoreView>(name, root, v => v.Names = Kit.Text("Names", v.gameObject));
    }

    private static Text[] Texts(Component window)
    {
        return new[] { Kit.Text("Team0", window.gameObject), Kit.Text("Team1", window.gameObject) };
    }
}
