/*
 * Converts between screen pixels and a virtual screen. The virtual height is Global.ScreenSize.y,
 * and the virtual width is Global.ScreenSize.x scaled by Global.MagnificationToStandard(). Virtual
 * coordinates have their origin at the screen centre, while screen coordinates have theirs at the
 * bottom left.
 */
using UnityEngine;

public static class CoordinateTransformation
{

    public static float GetVirtualScreenSizeX()
    {
        return Global.ScreenSize.x * Global.MagnificationToStandard();
    }

    public static float GetVirtualScreenSizeY()
    {
        return Global.ScreenSize.y;
    }

    public static Vector2 GetVirtualScreenSize()
    {
        return new Vector2(GetVirtualScreenSizeX(), GetVirtualScreenSizeY());
    }

    //VSをScreenの比率で算出する
    public static float GetVSRatioY()
    {
        return GetVirtualScreenSizeY() / Screen.height;
    }

    public static float GetVSRatioX()
    {
        return GetVirtualScreenSizeX() / Screen.width;
    }

    //シミュレータ用のpos値を、端末用のpos値に変換する
    public static Vector2 ConvertVS(Vector2 vec)
    {
        // Scales only and does not shift the origin, so it suits sizes and offsets rather than
        // positions.
        Vector2 newVec = new Vector2(GetVSRatioX() * vec.x, GetVSRatioY() * vec.y);
        return newVec;
    }

    //Screen座標系を、VS座標系に変換する
    //但し、vsの座標原点が画面中央となることに注意すること
    public static Vector2 ScreenToVS(Vector2 screenPos)
    {
        float relativeX = GetVirtualScreenSizeX() / Screen.width;
        float relativeY = GetVirtualScreenSizeY() / Screen.height;

        // For example, on a 1080-pixel-tall screen with a virtual height of 960, screen y 540 maps
        // to 540 × 960 / 1080 − 480 = 0, which is the centre.
        float rx = screenPos.x * relativeX - GetVirtualScreenSizeX() / 2;
        float ry = screenPos.y * relativeY - GetVirtualScreenSizeY() / 2;

        return new Vector2(rx, ry);
    }
    public static Vector2 ScreenToVS(float sx, float sy)
    {
        return ScreenToVS(new Vector2(sx, sy));
    }

    //VS座標系を、Screen座標系に変換する
    //但し、scree座標の原点は左下になっていることに注意すること
    public static Vector2 VSToScreen(Vector2 VSPos)
    {
        float relativeX = Screen.width / GetVirtualScreenSizeX();
        float relativeY = Screen.height / GetVirtualScreenSizeY();

        // Reverses ScreenToVS: it scales by pixels per virtual unit and moves the origin back to
        // the bottom-left corner, so virtual (0, 0) lands at the screen centre.
        float rx = VSPos.x * relativeX + Screen.width / 2f;
        float ry = VSPos.y * relativeY + Screen.height / 2f;

        return new Vector2(rx, ry);
    }
}
