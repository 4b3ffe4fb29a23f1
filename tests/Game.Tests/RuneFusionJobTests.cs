using System;
using GameServer;
using GameServer.Handlers;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The alchemy and rune fusion job in the launcher's loop against the server stand-in: the town's
    // alchemy button opens AlchemyPanel, its fusion tab asks for the combine rate and shows it with
    // the cost (RuneCombine row 1: three runes of quality 0, 1000 gold, a rate of 1000 thousandths);
    // fusing with empty frames is refused by the panel itself; three runes put in the frames fuse
    // into the rune of quality 1 of their kind.
    public class RuneFusionJobTests : IDisposable
    {
        const int Rune = 11500001, FusedRune = 11500011;
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public RuneFusionJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Coins = 1000 };
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = Rune, Count = 3 });
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = 11500002, Count = 1 });
            town = new JobTown(server, true);
            town.Loopback<C2SRuneCombineRate>(ClientNetEvent.C2SRuneCombineRate);
            town.Loopback<C2SRuneCombie>(ClientNetEvent.C2SRuneCombie);
            NetData.mPlayerData = new PlayerData { mID = account.Character.Id, mName = "tester", mLevel = 1, mGuildID = -1, mGold = 1000 };
            town.Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
            town.ListHeroes(); // none (the enchanting tab, which opens first, lists them)
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void ThreeRunesFuseIntoTheNextQuality()
        {
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            town.Run("wait 0.5", "click alchemy_btn", "wait 0.5", "click fusion_Tabmenu", "wait 0.5");
            Assert.Equal(("成功概率100%", "1000"), (JobTown.Label("fusioncontent/FinishText"), JobTown.Label("fusioncontent/lab_NeedMoney")));
            Assert.Equal("3", JobTown.Label("fusioncontent/grid/runedata#1/ItemBox/Lab_Num"));

            // No runes in the frames: the panel says so and asks nothing.
            town.Run("click btn_Fusion", "wait 0.2");
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.name == "Lab_Msg" && l.transform.parent.name.StartsWith("FloatTipsPanel") && l.text.Contains("Not enough runes"));
            Assert.Equal(3, Heroes.Count(server.Account, Rune));

            foreach (string frame in new[] { "fusionframe", "frame1/ItemBox", "frame2/ItemBox" })
                town.Run("click " + frame, "click fusioncontent/grid/runedata#1/ItemBox");
            town.Run("click btn_Fusion", "wait 0.5");
            Assert.Equal(FusedRune.ToString(), Launcher.Commands.Find("fusioncontent/spr_Center/ItemBox/Spr_Icon", out string _).GetComponent<UISprite>().spriteName);
            Assert.Equal((0, 1, 0), (Heroes.Count(server.Account, Rune), Heroes.Count(server.Account, FusedRune), server.Account.Character.Coins));
            Assert.Empty(town.Refused);
        }
    }
}
