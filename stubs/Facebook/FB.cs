// Stand-in for the Facebook SDK: sign-in is not rebuilt; Init just reports completion.
using System;

namespace Facebook
{
    public static class FB
    {
        public static void Init(Action onInitComplete)
        {
            onInitComplete();
        }
    }
}
