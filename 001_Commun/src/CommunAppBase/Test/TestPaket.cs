/*
 * Test holder with static start and end timestamps set at type load and a private byte.
 */
using System;

namespace CommunAppBase.Test
{
    public class TestPaket
    {
        public TestPaket()
        {
        }

        public static DateTime dtStart = DateTime.Now;
        public static DateTime dtEnd = DateTime.Now;

        private static byte testValueast = 0;
    }
}
