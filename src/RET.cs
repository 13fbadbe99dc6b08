namespace MelriTix
{
    /// <summary>
    /// S is what the calendar code returns on its normal path, and mClicked checks for it before
    /// asking for a redraw.
    /// </summary>
    public static class RET
    {
        public const int ERR = 128;

        public const int S = 0;
        public const int ARG1 = 1;
        public const int ARG2 = 2;
        public const int ARG3 = 3;
        public const int ARG4 = 4;
        public const int ARG5 = 5;
        public const int ARG6 = 6;
        public const int ARG7 = 7;
    }
}
