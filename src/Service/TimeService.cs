/*
 * Keeps the offset between the server clock and the device clock so server timestamps can be
 * compared with DateTime.Now. Assigning serverTime records the device time of the same moment.
 * ToLocalTime shifts a server time by that offset, and TimeElapsed and TimeRemain measure against
 * it, clamping at zero.
 */
using System;

namespace Service
{
    public static class TimeService
    {
        private static DateTime _serverTime = DateTime.Now;
        private static DateTime localTime = DateTime.Now;//离线时指得是离线的startTime

        public static DateTime serverTime
        {
            get {
                return _serverTime;
            }
            set
            {
                _serverTime = value;
                localTime = DateTime.Now;
            }
        }

        public static TimeSpan TimeElapsed(DateTime serverTimeFrom)
        {
            if (DateTime.Now > ToLocalTime(serverTimeFrom))
            {
                return (DateTime.Now - ToLocalTime(serverTimeFrom));
            }
            else
            {
                return new TimeSpan(0, 0, 0);
            }
        }

        public static TimeSpan TimeRemain(DateTime serverTimeTo)
        {
            if (DateTime.Now < ToLocalTime(serverTimeTo))
            {
                return (ToLocalTime(serverTimeTo) - DateTime.Now);
            }
            else
            {
                return new TimeSpan(0, 0, 0);
            }
        }
        public static DateTime EstimatedServerTime()
        {
            return DateTime.Now + (_serverTime - localTime);
        }

        //把服务器时间换算成客户端偏移过的时间（服务时间 + （客户本地时间 - 服务时间））
        public static DateTime ToLocalTime(DateTime serverTimeFrom)
        {
            // Example: serverTime is set to 100 s while the device reads 105 s. A server deadline
            // at 700 s then maps to device 705 s, so TimeRemain at device 165 s gives 540 s.
            return serverTimeFrom + (localTime - _serverTime);
        }
    }
}
