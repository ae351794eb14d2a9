/// <summary>
/// Game state shared between scenes.
/// </summary>
public static class GameConstants {
    // Targets still standing, one slot a level (level 1 uses slot 0). Each scene sets its level's count.
    public static int[] basis = new int[12];

    // Hits taken so far by the current car, jeep, small building and big building.
    public static int carhits;
    public static int jeethits;
    public static int smallbuildinghits;
    public static int bigbuildinghits;

    // False for the right-hand gun, true for the left-hand one.
    public static bool leftcamera;

    // The fire button and crosshair are drawn while this is true.
    public static bool ispuased = true;
}
