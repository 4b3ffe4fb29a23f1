// Stand-in for the game's server: what the main town asks for once the character's base info has
// come (bag, heroes, head frames, maps, activities, the notification timers), each from the
// account's state.
using lion.netty4.proto;
using game.module.activity;
using game.module.battle;
using game.module.equip;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Town
    {
        public static void Register(Server server)
        {
            Account account = server.Account;

            server.On<C2SListBagItems>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                S2CListBagItems reply = new S2CListBagItems();
                foreach (Item item in account.Items)
                    reply.item_list.Add(new ProtoItemInfo { id = item.Id, template_id = item.TemplateId, count = item.Count });
                return reply;
            });

            server.On<C2SListHero>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                S2CListHero reply = new S2CListHero();
                foreach (Hero hero in account.Heroes)
                    reply.hero_info.Add(Heroes.Info(hero));
                return reply;
            });

            server.On<C2SListHeadFrame>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                // The frames combined from their pieces, and those that the character's VIP level
                // unlocks (PlayerHeadFrame rows that need no pieces).
                S2CListHeadFrame reply = new S2CListHeadFrame();
                reply.head_frame_id.AddRange(account.HeadFrames);
                foreach (var row in server.Tables.Rows("PlayerHeadFrame"))
                {
                    int id = (int?)row["id"] ?? 0;
                    if ((int?)row["debris"] > 0 || ((int?)row["vip"] ?? 0) > account.Character.Vip || reply.head_frame_id.Contains(id))
                        continue;
                    reply.head_frame_id.Add(id);
                }
                return reply;
            });

            // For each stage type: the chapters reached (in order from the first) and the stage to
            // play next, which is the one after the last played in the last chapter reached.
            server.On<C2SMapList>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                S2CMapList reply = new S2CMapList();
                foreach (var pair in account.Chapters)
                {
                    IOMapList map = new IOMapList
                    {
                        stage_type = pair.Key,
                        chapter_index = pair.Value.Count == 0 ? 0 : pair.Value.Count - 1,
                        stage_index = Stage.CurrentStageIndex(server.Tables, pair.Key, pair.Value),
                        current_chapter_open = true,
                    };
                    foreach (ChapterRecord chapter in pair.Value)
                    {
                        IOChapterRecord record = new IOChapterRecord { chapter_id = chapter.ChapterId, limit_start_time = chapter.LimitStartTime, limit_end_time = chapter.LimitEndTime, is_reward_get = chapter.LimitRewardGet };
                        record.box_award.AddRange(chapter.BoxAward);
                        foreach (StageRecord stage in chapter.Stages)
                            record.stage_list.Add(new IOStageRecord
                            {
                                stage_id = stage.StageId,
                                star = stage.Star,
                                attack_count = stage.AttackCount,
                                last_attack_time = stage.LastAttackTime,
                                reset_count = stage.ResetCount,
                            });
                        map.chapter_record.Add(record);
                    }
                    map.selected_hero.AddRange(account.SelectedHeroes);
                    reply.maps.Add(map);
                }
                return reply;
            });

            // The operational activities this server runs (Server.Activities, Activity's defaults unless set).
            server.On<C2SActivityList>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                Activity.UpdateProgress(server);
                S2CActivityList reply = new S2CActivityList();
                reply.activity_item.AddRange(server.Activities);
                return reply;
            });

            // The times after which the client's local notifications fire. The account runs no box
            // or skill point timers yet, so only the stamina has one. The server's notices that the
            // character has not had follow the reply.
            server.On<C2SNotificationCd>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                for (; account.NoticesSent < server.Notices.Count; account.NoticesSent++)
                    server.PushAfterReply(new PushServerNotification { content = server.Notices[account.NoticesSent], count = 1 });
                return new S2CNotificationCd { strength_cd = Stamina.SecondsToFull(account.Character, server.Tables, Stamina.Now()) };
            });
        }
    }
}
