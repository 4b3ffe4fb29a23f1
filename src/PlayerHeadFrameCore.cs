/*
 * Looks up player head frame rows and their fragment items through static helpers over the head
 * frame table. A lazily built static map from fragment id to head frame id lets fragment-based
 * lookups reach the head frame, whose number field gives the required fragment count. Lookups
 * treat a row id of 0 as not found and return 0, an empty string or the default model.
 */
using System.Collections.Generic;
using game.module.question;
using UnityEngine;

public class PlayerHeadFrameCore : Singleton<PlayerHeadFrameCore> {
    /// <summary>
    /// Null until the first fragment lookup, then filled once by InitFragmentToTarget and not
    /// rebuilt by this class.
    /// </summary>
    public static Dictionary<int, int> _fragmentToTarget = null;

    public PlayerHeadFrameCore() {
    }

    private static void InitFragmentToTarget() {
        if (_fragmentToTarget != null) {
            return;
        }
        _fragmentToTarget = new Dictionary<int, int>();
        for (int i = 0; i < CTable<int, PlayerHeadFrameModel, PlayerHeadFrameList>.list.Count; i++) {
            PlayerHeadFrameModel headFrameModel = CTable<int, PlayerHeadFrameModel, PlayerHeadFrameList>.list[i];
            // Frames with debris 0 have no fragment and are skipped; when several frames share one
            // debris id, the first in table order keeps the entry.
            if (headFrameModel.debris == 0) {
                continue;
            }
            if (!_fragmentToTarget.ContainsKey(headFrameModel.debris)) {
                _fragmentToTarget.Add(headFrameModel.debris, headFrameModel.id);
            }
        }
    }
    /// <summary>
    /// 通过碎片id获取对应的本体
    /// </summary>
    public static PlayerHeadFrameModel GetFragmentToTarget(int fragmentId) {
        InitFragmentToTarget();
        if (!_fragmentToTarget.ContainsKey(fragmentId)) {
            // Unmapped fragment ids return the default model without a table lookup.
            return default(PlayerHeadFrameModel);
        }
        int targetId = _fragmentToTarget[fragmentId];
        PlayerHeadFrameModel headFrameModel = CTable<int, PlayerHeadFrameModel, PlayerHeadFrameList>.Find(targetId);
        return headFrameModel;
    }
    /// <summary>
    /// 获取碎片名称
    /// </summary>
    public static string GetdDebrisName(int id) {
        PlayerHeadFrameModel headFrameModel = CTable<int, PlayerHeadFrameModel, PlayerHeadFrameList>.Find(id);
        if (headFrameModel.id == 0) {
            return string.Empty;
        }
        return headFrameModel.debris_name;
    }

    /// <summary>
    /// 获取碎片所需数量
    /// </summary>
    public static int GetFragmentNumber(int id) {
        PlayerHeadFrameModel headFrameModel = CTable<int, PlayerHeadFrameModel, PlayerHeadFrameList>.Find(id);
        if (headFrameModel.id == 0) {
            return 0;
        }
        return headFrameModel.number;
    }
    /// <summary>
    /// 通过碎片id获取对应数量
    /// </summary>
    public static int GetFragmentNumberByFragmentId(int fragmentId) {
        // Resolves the fragment to its head frame through GetFragmentToTarget, then returns that
        // frame's number, or 0 when the resolved row has id 0.
        PlayerHeadFrameModel headFrameModel = GetFragmentToTarget(fragmentId);
        if (headFrameModel.id == 0) {
            return 0;
        }
        return headFrameModel.number;
    }

    /// <summary>
    /// 获取本体/碎片id
    /// </summary>
    public static int GetFragmentId(int id) {
        // The reverse of GetFragmentToTarget: maps a head frame id to its fragment id, with 0
        // meaning no row.
        PlayerHeadFrameModel headFrameModel = CTable<int, PlayerHeadFrameModel, PlayerHeadFrameList>.Find(id);
        if (headFrameModel.id == 0) {
            return 0;
        }
        return headFrameModel.debris;
    }
}
