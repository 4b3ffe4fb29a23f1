using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Panels open from the HudRes table: DataLoader reads its file, HudManager makes the row's prefab.
    public class DataTests
    {
        [Fact]
        public void APanelIsMadeFromItsHudResRow()
        {
            EngineHost.Reset();
            if (CTable<int, HudResModel, HudResList>.list == null || CTable<int, HudResModel, HudResList>.list.Count == 0)
                HudResCTable.Init();
            HudResModel row = CTable<int, HudResModel, HudResList>.list.Find(r => r.module == "LoginPanel");
            Assert.Equal("Login/", row.path);

            GameObject go = Singleton<HudManager>.Instance.Create(HudType.LoginPanel, null);
            Assert.NotNull(go.GetComponent<LoginPanel>());
        }
    }
}
