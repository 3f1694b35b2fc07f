// UI深度管理

public static class CQuestCreatureUIDepth
{
    // 画面レイヤー
    public enum LAYER
    {
        BASE,       // ベース画像
        CONTENT,    // ゲーム中に表示される場所のマーカーとかそういうもの
        MARKER,     // 画面操作するためのマーカー
        LABEL,      // 文字
        NUM,
    }

    // これは、設定を行った最大値より奥に出さない（ｙ方向の最大値より奥）
    private static readonly int[,] arrayDepth;

    /// <summary>
    /// The table is fixed at 20×20, and the assert checks that the map constants agree with that
    /// size.
    /// </summary>
    static CQuestCreatureUIDepth()
    {
        // 値がおかしくないかのチェック
        Global.Assert((CFixedMapData.NUM_MAP_PARTS_X == 20 && CFixedMapData.NUM_MAP_PARTS_Y == 20));
        // Indexed as [x, y]. It stays all zero until Initialize runs, so before that GetDepth
        // returns -1600 for every cell.
        arrayDepth = new int[20, 20];
    }

    // 初期化
    public static void Initialize()
    {
        // 右下から見て逆順でdepth値入れる

        // 計算
        // (x = 0, y = 19) -> (ly(+) -> ry (+)) -> (x(+) -> ey = x = 20 (-))
        // (x = 0, y = 19) -> (lx(+) -> rx = 0 (-)) -> (y(-) -> by (+))
        int convertDepth = 399;   // 描画の深度(レイヤーは含まない)(右下から見ての深度)
        // Fills anti-diagonals x + y = const, counting down from 399. First come the diagonals x +
        // y = 0 to 18 (1 to 19 cells), then x + y = 19, then x + y = 20 to 38, which gives 190 +
        // 20 + 190 cells ending at 0. So (0,0) gets 399, (19,19) gets 0, and on one diagonal a
        // smaller x gets the larger value.
        int heightIndex = 1;      // Y方向のイテレーター

        // 左上から右下にかけての移動する部分
        for (int headY = 0; headY < 19; ++headY)
        {
            // 一旦格納するように
            int x = 0;
            int y = headY;

            for (int iter = 0; iter < heightIndex; ++iter)
            {
                arrayDepth[x, y] = convertDepth;

                --convertDepth;
                ++x;
                --y;
            }

            ++heightIndex;
        }

        // 左上から右下の移動する辺
        int tempX = 0;
        int tempY = 19;
        // This is the full diagonal from (0,19) to (19,0), 20 cells.
        for (int iter = 0; iter < 20; ++iter)
        {
            arrayDepth[tempX, tempY] = convertDepth;

            --convertDepth;
            ++tempX;
            --tempY;
        }

        // 左上から右下の移動する辺
        heightIndex = 19;
        for (int headX = 0; headX < 19; ++headX)
        {
            int x = headX + 1;
            int y = 19;

            for (int iter = 0; iter < heightIndex; ++iter)
            {
                arrayDepth[x, y] = convertDepth;

                --convertDepth;
                ++x;
                --y;
            }

            --heightIndex;
        }
    }

    /**
        @brief 深度を4倍にしてレイヤーで調整した値を返す
    */
    public static int GetDepth(int nX, int nY)
    {
        // For example, (0,0) holds 399, giving -1600 + 1596 = -4, and (19,19) holds 0, giving
        // -1600. The factor 4 equals LAYER.NUM, but no layer is added here. Invalid locations
        // assert and return 0.
        if (!CFixedMapData.IsLocationValid(nX, nY))
        {
            Global.Assert(false);
            return 0;
        }

        // 全マス分(400 * 4)を引いて、深度を4倍した値
        return (-1600 + arrayDepth[nX, nY] * 4);
    }
}
