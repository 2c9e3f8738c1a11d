using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LandaRen
{
    /// <summary>
    /// This is a single shared instance. It decides whether server time falls inside the configured
    /// work days and hours, and it shows the out-of-schedule notice.
    /// </summary>
    class WorkScheduleMgr
    {
        /// <summary>
        /// This is a system time zone id passed to FindSystemTimeZoneById, not a display name.
        /// </summary>
        private const String DEFAULT_TIMEZONE_ID = "UTC";           //不调用InitTimeZoneList时，也可以正常显示

        private bool _initialized = false;

        /// <summary>
        /// The instance is created on the first GetInstance call.
        /// </summary>
        private static WorkScheduleMgr _instance; 

        private Log _log = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        private RuntimeData _runtimeData = RuntimeData.GetInstance();

        /// <summary>
        /// This list maps the schedule's time zone string to a system zone id. It stays empty until
        /// Initialize runs.
        /// </summary>
        List<WSTimeZone> _timezoneList = new List<WSTimeZone>();            //时区列表
        private WorkScheduleConfig _scheduleCfg = new WorkScheduleConfig();

        /// <summary>
        /// The constructor is private and runs once through GetInstance. Because of that, the
        /// notice handler is registered only once.
        /// </summary>
        WorkScheduleMgr() 
        {
            RegisterOnceTimerOutofScheduleTimeMsg();
        }

        public static WorkScheduleMgr GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WorkScheduleMgr();
            }

            return _instance;
        }

        public bool Initialize(string value)
        {
            // The flag is set before the config is parsed. From here on, IsInScheduleTime applies
            // the config whatever ParseConfig returns.
            _initialized = true;

            // The zone list is filled before the config is parsed, so the lookup has entries by
            // the time IsInScheduleTime first converts a time.
            InitTimeZoneList();
            return _scheduleCfg.ParseConfig(value);
        }

        /// <summary>
        /// serverTimeSpan is the server time in seconds since 1970-01-01 UTC. The day and time
        /// range are judged in the schedule's own zone, not the client's.
        /// </summary>
        public bool IsInScheduleTime(int serverTimeSpan)
        {
            if (!_initialized)
            {
                // Until Initialize has run, every time counts as inside the schedule.
                return true;
            }
            DateTime localDate = ConvertTimeFromUTC(serverTimeSpan, _scheduleCfg.TimezoneStr);

            int day = (int)localDate.DayOfWeek;
            // DayOfWeek counts Sunday as 0, so it is mapped to 7. Days then run from 1 for Monday
            // to 7 for Sunday, and the config gets them as strings such as "7".
            day = (day == 0) ? 7 : day;
            // The weekday is checked before the time of day, so an off day returns false whatever
            // the hour.
            if (!_scheduleCfg.IsInWeekDay(day.ToString()))
            {
                return false;
            }

            // Only the converted local time reaches the range check.
            return _scheduleCfg.IsInTimeRange(localDate);
        }

        public string GetNextWorkTime(DateTime dt)
        {
            // dt is passed through unchanged. Whatever zone handling happens is done inside the
            // config.
            return _scheduleCfg.GetNextWorkTime(dt);
        }

        private DateTime ConvertTimeFromUTC(int serverTimeSpan, string timezoneStr)
        {
            // The int counts seconds since the Unix epoch. The new DateTime has Kind Unspecified,
            // which ConvertTimeFromUtc reads as UTC; a Local kind would make it throw. Example:
            // 86400 gives 1970-01-02 00:00 UTC, which is 08:00 that day in China Standard Time. An
            // int reaches at most 2147483647, which is 2038-01-19 03:14:07 UTC.
            DateTime srvTime = new DateTime(1970, 1, 1).AddSeconds(serverTimeSpan);

            // The zone is chosen from the schedule's string, never from the client machine's own
            // zone.
            TimeZoneInfo tmZoneInfo = FindTimezoneByTimeZonestr(timezoneStr);

            // The zone's daylight-saving rules are applied, so the schedule is compared against
            // local wall-clock time, not a fixed offset.
            return TimeZoneInfo.ConvertTimeFromUtc(srvTime, tmZoneInfo);
        }

        /*
         * 本地没有的时区将使用默认时区，UTC
         * */
        private TimeZoneInfo FindTimezoneByTimeZonestr(string timezoneStr)
        {
            // The id stays empty unless a list entry matches.
            string timeZoneID = "";

            foreach (WSTimeZone timezone in _timezoneList)
            {
                // The match is an exact, case-sensitive ordinal compare, and the first matching
                // entry wins.
                if (timezone.TimeZoneStr.Equals(timezoneStr))
                {
                    timeZoneID = timezone.ID;

                    break;
                }
            }

            // An empty id means no entry matched, including when the list has not been filled yet.
            if (timeZoneID.Length > 0)
            {
                // The id may not exist in this machine's time zone data. In that case
                // TimeZoneNotFoundException is caught and the UTC fallback below is used.
                try
                {
                    return TimeZoneInfo.FindSystemTimeZoneById(timeZoneID);
                }
                catch (TimeZoneNotFoundException)
                {
                }
            }

            // This runs for an unknown string, an empty list, or an id this system does not have.
            // The lookup relies on "UTC" being a system zone id.
            return TimeZoneInfo.FindSystemTimeZoneById(DEFAULT_TIMEZONE_ID);
        }

        /// <summary>
        /// Each first argument is a Windows time zone id, so it must match a system id exactly or
        /// the lookup falls back to UTC. Every call appends the full set again.
        /// </summary>
        private void InitTimeZoneList()
        {
            _timezoneList.Add(new WSTimeZone("Dateline Standard Time", "(UTC-12:00) 国际日期变更线西", "z-12"));
            _timezoneList.Add(new WSTimeZone("UTC-11", "(UTC-11:00) 协调世界时-11", "z-11"));
            _timezoneList.Add(new WSTimeZone("Hawaiian Standard Time", "(UTC-10:00) 夏威夷", "z-10"));
            _timezoneList.Add(new WSTimeZone("Aleutian Standard Time", "(UTC-10:00) 阿留申群岛", "z-10"));
            _timezoneList.Add(new WSTimeZone("Marquesas Standard Time", "(UTC-09:30) 马克萨斯群岛", "z-9:30"));
            _timezoneList.Add(new WSTimeZone("UTC-09", "(UTC-09:00) 协调世界时-09", "z-9"));
            _timezoneList.Add(new WSTimeZone("Alaskan Standard Time", "(UTC-09:00) 阿拉斯加", "z-9"));
            _timezoneList.Add(new WSTimeZone("Pacific Standard Time (Mexico)", "(UTC-08:00) 下加利福尼亚州", "z-8"));
            _timezoneList.Add(new WSTimeZone("UTC-08", "(UTC-08:00) 协调世界时-08", "z-8"));
            _timezoneList.Add(new WSTimeZone("Pacific Standard Time", "(UTC-08:00) 太平洋时间(美国和加拿大)", "z-8"));
            _timezoneList.Add(new WSTimeZone("US Mountain Standard Time", "(UTC-07:00) 亚利桑那", "z-7"));
            _timezoneList.Add(new WSTimeZone("Mountain Standard Time (Mexico)", "(UTC-07:00) 奇瓦瓦，拉巴斯，马萨特兰", "z-7"));
            _timezoneList.Add(new WSTimeZone("Mountain Standard Time", "(UTC-07:00) 山地时间(美国和加拿大)", "z-7"));
            _timezoneList.Add(new WSTimeZone("Yukon Standard Time", "(UTC-07:00) 育空", "z-7"));
            _timezoneList.Add(new WSTimeZone("Central America Standard Time", "(UTC-06:00) 中美洲", "z-6"));
            _timezoneList.Add(new WSTimeZone("Central Standard Time", "(UTC-06:00) 中部时间(美国和加拿大)", "z-6"));
            _timezoneList.Add(new WSTimeZone("Easter Island Standard Time", "(UTC-06:00) 复活节岛", "z-6"));
            _timezoneList.Add(new WSTimeZone("Central Standard Time (Mexico)", "(UTC-06:00) 瓜达拉哈拉，墨西哥城，蒙特雷", "z-6"));
            _timezoneList.Add(new WSTimeZone("Canada Central Standard Time", "(UTC-06:00) 萨斯喀彻温", "z-6"));
            _timezoneList.Add(new WSTimeZone("Eastern Standard Time", "(UTC-05:00) 东部时间(美国和加拿大)", "z-5"));
            _timezoneList.Add(new WSTimeZone("Eastern Standard Time (Mexico)", "(UTC-05:00) 切图马尔", "z-5"));
            _timezoneList.Add(new WSTimeZone("US Eastern Standard Time", "(UTC-05:00) 印地安那州(东部)", "z-5"));
            _timezoneList.Add(new WSTimeZone("Cuba Standard Time", "(UTC-05:00) 哈瓦那", "z-5"));
            _timezoneList.Add(new WSTimeZone("SA Pacific Standard Time", "(UTC-05:00) 波哥大，利马，基多，里奥布朗库", "z-5"));
            _timezoneList.Add(new WSTimeZone("Haiti Standard Time", "(UTC-05:00) 海地", "z-5"));
            _timezoneList.Add(new WSTimeZone("Turks And Caicos Standard Time", "(UTC-05:00) 特克斯和凯科斯群岛", "z-5"));
            _timezoneList.Add(new WSTimeZone("SA Western Standard Time", "(UTC-04:00) 乔治敦，拉巴斯，马瑙斯，圣胡安", "z-4"));
            _timezoneList.Add(new WSTimeZone("Paraguay Standard Time", "(UTC-04:00) 亚松森", "z-4"));
            _timezoneList.Add(new WSTimeZone("Venezuela Standard Time", "(UTC-04:00) 加拉加斯", "z-4"));
            _timezoneList.Add(new WSTimeZone("Pacific SA Standard Time", "(UTC-04:00) 圣地亚哥", "z-4"));
            _timezoneList.Add(new WSTimeZone("Atlantic Standard Time", "(UTC-04:00) 大西洋时间(加拿大)", "z-4"));
            _timezoneList.Add(new WSTimeZone("Central Brazilian Standard Time", "(UTC-04:00) 库亚巴", "z-4"));
            _timezoneList.Add(new WSTimeZone("Newfoundland Standard Time", "(UTC-03:30) 纽芬兰", "z-3:30"));
            _timezoneList.Add(new WSTimeZone("SA Eastern Standard Time", "(UTC-03:00) 卡宴，福塔雷萨", "z-3"));
            _timezoneList.Add(new WSTimeZone("Saint Pierre Standard Time", "(UTC-03:00) 圣皮埃尔和密克隆群岛", "z-3"));
            _timezoneList.Add(new WSTimeZone("E. South America Standard Time", "(UTC-03:00) 巴西利亚", "z-3"));
            _timezoneList.Add(new WSTimeZone("Argentina Standard Time", "(UTC-03:00) 布宜诺斯艾利斯", "z-3"));
            _timezoneList.Add(new WSTimeZone("Greenland Standard Time", "(UTC-03:00) 格陵兰", "z-3"));
            _timezoneList.Add(new WSTimeZone("Bahia Standard Time", "(UTC-03:00) 萨尔瓦多", "z-3"));
            _timezoneList.Add(new WSTimeZone("Montevideo Standard Time", "(UTC-03:00) 蒙得维的亚", "z-3"));
            _timezoneList.Add(new WSTimeZone("Magallanes Standard Time", "(UTC-03:00) 蓬塔阿雷纳斯", "z-3"));
            _timezoneList.Add(new WSTimeZone("Tocantins Standard Time", "(UTC-03:00) 阿拉瓜伊纳", "z-3"));
            _timezoneList.Add(new WSTimeZone("Mid-Atlantic Standard Time", "(UTC-02:00) 中大西洋 - 旧用", "z-2"));
            _timezoneList.Add(new WSTimeZone("UTC-02", "(UTC-02:00) 协调世界时-02", "z-2"));
            _timezoneList.Add(new WSTimeZone("Azores Standard Time", "(UTC-01:00) 亚速尔群岛", "z-1"));
            _timezoneList.Add(new WSTimeZone("Cape Verde Standard Time", "(UTC-01:00) 佛得角群岛", "z-1"));
            _timezoneList.Add(new WSTimeZone("UTC", "(UTC) 协调世界时", "z"));
            _timezoneList.Add(new WSTimeZone("Sao Tome Standard Time", "(UTC+00:00) 圣多美", "z"));
            _timezoneList.Add(new WSTimeZone("Greenwich Standard Time", "(UTC+00:00) 蒙罗维亚，雷克雅未克", "z"));
            _timezoneList.Add(new WSTimeZone("GMT Standard Time", "(UTC+00:00) 都柏林，爱丁堡，里斯本，伦敦", "z"));
            _timezoneList.Add(new WSTimeZone("Morocco Standard Time", "(UTC+01:00) 卡萨布兰卡", "z1"));
            _timezoneList.Add(new WSTimeZone("W. Central Africa Standard Time", "(UTC+01:00) 中非西部", "z1"));
            _timezoneList.Add(new WSTimeZone("Romance Standard Time", "(UTC+01:00) 布鲁塞尔，哥本哈根，马德里，巴黎", "z1"));
            _timezoneList.Add(new WSTimeZone("Central European Standard Time", "(UTC+01:00) 萨拉热窝，斯科普里，华沙，萨格勒布", "z1"));
            _timezoneList.Add(new WSTimeZone("Central Europe Standard Time", "(UTC+01:00) 贝尔格莱德，布拉迪斯拉发，布达佩斯，卢布尔雅那，布拉格", "z1"));
            _timezoneList.Add(new WSTimeZone("W. Europe Standard Time", "(UTC+01:00) 阿姆斯特丹，柏林，伯尔尼，罗马，斯德哥尔摩，维也纳", "z1"));
            _timezoneList.Add(new WSTimeZone("West Bank Standard Time", "(UTC+02:00) 加沙，希伯伦", "z2"));
            _timezoneList.Add(new WSTimeZone("Kaliningrad Standard Time", "(UTC+02:00) 加里宁格勒", "z2"));
            _timezoneList.Add(new WSTimeZone("South Africa Standard Time", "(UTC+02:00) 哈拉雷，比勒陀利亚", "z2"));
            _timezoneList.Add(new WSTimeZone("Sudan Standard Time", "(UTC+02:00) 喀土穆", "z2"));
            _timezoneList.Add(new WSTimeZone("E. Europe Standard Time", "(UTC+02:00) 基希讷乌", "z2"));
            _timezoneList.Add(new WSTimeZone("Syria Standard Time", "(UTC+02:00) 大马士革", "z2"));
            _timezoneList.Add(new WSTimeZone("Jordan Standard Time", "(UTC+02:00) 安曼", "z2"));
            _timezoneList.Add(new WSTimeZone("Egypt Standard Time", "(UTC+02:00) 开罗", "z2"));
            _timezoneList.Add(new WSTimeZone("Namibia Standard Time", "(UTC+02:00) 温得和克", "z2"));
            _timezoneList.Add(new WSTimeZone("Libya Standard Time", "(UTC+02:00) 的黎波里", "z2"));
            _timezoneList.Add(new WSTimeZone("Israel Standard Time", "(UTC+02:00) 耶路撒冷", "z2"));
            _timezoneList.Add(new WSTimeZone("Middle East Standard Time", "(UTC+02:00) 贝鲁特", "z2"));
            _timezoneList.Add(new WSTimeZone("FLE Standard Time", "(UTC+02:00) 赫尔辛基，基辅，里加，索非亚，塔林，维尔纽斯", "z2"));
            _timezoneList.Add(new WSTimeZone("GTB Standard Time", "(UTC+02:00) 雅典，布加勒斯特", "z2"));
            _timezoneList.Add(new WSTimeZone("Turkey Standard Time", "(UTC+03:00) 伊斯坦布尔", "z3"));
            _timezoneList.Add(new WSTimeZone("E. Africa Standard Time", "(UTC+03:00) 内罗毕", "z3"));
            _timezoneList.Add(new WSTimeZone("Arabic Standard Time", "(UTC+03:00) 巴格达", "z3"));
            _timezoneList.Add(new WSTimeZone("Belarus Standard Time", "(UTC+03:00) 明斯克", "z3"));
            _timezoneList.Add(new WSTimeZone("Arab Standard Time", "(UTC+03:00) 科威特，利雅得", "z3"));
            _timezoneList.Add(new WSTimeZone("Russian Standard Time", "(UTC+03:00) 莫斯科，圣彼得堡", "z3"));
            _timezoneList.Add(new WSTimeZone("Iran Standard Time", "(UTC+03:30) 德黑兰", "z3:30"));
            _timezoneList.Add(new WSTimeZone("Russia Time Zone 3", "(UTC+04:00) 伊热夫斯克，萨马拉", "z4"));
            _timezoneList.Add(new WSTimeZone("Volgograd Standard Time", "(UTC+04:00) 伏尔加格勒", "z4"));
            _timezoneList.Add(new WSTimeZone("Caucasus Standard Time", "(UTC+04:00) 埃里温", "z4"));
            _timezoneList.Add(new WSTimeZone("Azerbaijan Standard Time", "(UTC+04:00) 巴库", "z4"));
            _timezoneList.Add(new WSTimeZone("Georgian Standard Time", "(UTC+04:00) 第比利斯", "z4"));
            _timezoneList.Add(new WSTimeZone("Saratov Standard Time", "(UTC+04:00) 萨拉托夫", "z4"));
            _timezoneList.Add(new WSTimeZone("Mauritius Standard Time", "(UTC+04:00) 路易港", "z4"));
            _timezoneList.Add(new WSTimeZone("Arabian Standard Time", "(UTC+04:00) 阿布扎比，马斯喀特", "z4"));
            _timezoneList.Add(new WSTimeZone("Astrakhan Standard Time", "(UTC+04:00) 阿斯特拉罕，乌里扬诺夫斯克", "z4"));
            _timezoneList.Add(new WSTimeZone("Afghanistan Standard Time", "(UTC+04:30) 喀布尔", "z4:30"));
            _timezoneList.Add(new WSTimeZone("Pakistan Standard Time", "(UTC+05:00) 伊斯兰堡，卡拉奇", "z5"));
            _timezoneList.Add(new WSTimeZone("Qyzylorda Standard Time", "(UTC+05:00) 克孜洛尔达", "z5"));
            _timezoneList.Add(new WSTimeZone("Ekaterinburg Standard Time", "(UTC+05:00) 叶卡捷琳堡", "z5"));
            _timezoneList.Add(new WSTimeZone("West Asia Standard Time", "(UTC+05:00) 阿什哈巴德，塔什干", "z5"));
            _timezoneList.Add(new WSTimeZone("Sri Lanka Standard Time", "(UTC+05:30) 斯里加亚渥登普拉", "z5:30"));
            _timezoneList.Add(new WSTimeZone("India Standard Time", "(UTC+05:30) 钦奈，加尔各答，孟买，新德里", "z5:30"));
            _timezoneList.Add(new WSTimeZone("Nepal Standard Time", "(UTC+05:45) 加德满都", "z5:45"));
            _timezoneList.Add(new WSTimeZone("Bangladesh Standard Time", "(UTC+06:00) 达卡", "z6"));
            _timezoneList.Add(new WSTimeZone("Omsk Standard Time", "(UTC+06:00) 鄂木斯克", "z6"));
            _timezoneList.Add(new WSTimeZone("Central Asia Standard Time", "(UTC+06:00) 阿斯塔纳", "z6"));
            _timezoneList.Add(new WSTimeZone("Myanmar Standard Time", "(UTC+06:30) 仰光", "z6:30"));
            _timezoneList.Add(new WSTimeZone("North Asia Standard Time", "(UTC+07:00) 克拉斯诺亚尔斯克", "z7"));
            _timezoneList.Add(new WSTimeZone("Altai Standard Time", "(UTC+07:00) 巴尔瑙尔，戈尔诺-阿尔泰斯克", "z7"));
            _timezoneList.Add(new WSTimeZone("Tomsk Standard Time", "(UTC+07:00) 托木斯克", "z7"));
            _timezoneList.Add(new WSTimeZone("N. Central Asia Standard Time", "(UTC+07:00) 新西伯利亚", "z7"));
            _timezoneList.Add(new WSTimeZone("SE Asia Standard Time", "(UTC+07:00) 曼谷，河内，雅加达", "z7"));
            _timezoneList.Add(new WSTimeZone("W. Mongolia Standard Time", "(UTC+07:00) 科布多", "z7"));
            _timezoneList.Add(new WSTimeZone("Ulaanbaatar Standard Time", "(UTC+08:00) 乌兰巴托", "z8"));
            _timezoneList.Add(new WSTimeZone("North Asia East Standard Time", "(UTC+08:00) 伊尔库茨克", "z8"));
            _timezoneList.Add(new WSTimeZone("China Standard Time", "(UTC+08:00) 北京，重庆，香港特别行政区，乌鲁木齐", "z8"));
            _timezoneList.Add(new WSTimeZone("Taipei Standard Time", "(UTC+08:00) 台北", "z8"));
            _timezoneList.Add(new WSTimeZone("Singapore Standard Time", "(UTC+08:00) 吉隆坡，新加坡", "z8"));
            _timezoneList.Add(new WSTimeZone("W. Australia Standard Time", "(UTC+08:00) 珀斯", "z8"));
            _timezoneList.Add(new WSTimeZone("Aus Central W. Standard Time", "(UTC+08:45) 尤克拉", "z8:45"));
            _timezoneList.Add(new WSTimeZone("Tokyo Standard Time", "(UTC+09:00) 大阪，札幌，东京", "z9"));
            _timezoneList.Add(new WSTimeZone("North Korea Standard Time", "(UTC+09:00) 平壤", "z9"));
            _timezoneList.Add(new WSTimeZone("Transbaikal Standard Time", "(UTC+09:00) 赤塔市", "z9"));
            _timezoneList.Add(new WSTimeZone("Yakutsk Standard Time", "(UTC+09:00) 雅库茨克", "z9"));
            _timezoneList.Add(new WSTimeZone("Korea Standard Time", "(UTC+09:00) 首尔", "z9"));
            _timezoneList.Add(new WSTimeZone("AUS Central Standard Time", "(UTC+09:30) 达尔文", "z9:30"));
            _timezoneList.Add(new WSTimeZone("Cen. Australia Standard Time", "(UTC+09:30) 阿德莱德", "z9:30"));
            _timezoneList.Add(new WSTimeZone("West Pacific Standard Time", "(UTC+10:00) 关岛，莫尔兹比港", "z10"));
            _timezoneList.Add(new WSTimeZone("AUS Eastern Standard Time", "(UTC+10:00) 堪培拉，墨尔本，悉尼", "z10"));
            _timezoneList.Add(new WSTimeZone("E. Australia Standard Time", "(UTC+10:00) 布里斯班", "z10"));
            _timezoneList.Add(new WSTimeZone("Vladivostok Standard Time", "(UTC+10:00) 符拉迪沃斯托克", "z10"));
            _timezoneList.Add(new WSTimeZone("Tasmania Standard Time", "(UTC+10:00) 霍巴特", "z10"));
            _timezoneList.Add(new WSTimeZone("Lord Howe Standard Time", "(UTC+10:30) 豪勋爵岛", "z10:30"));
            _timezoneList.Add(new WSTimeZone("Russia Time Zone 10", "(UTC+11:00) 乔库尔达赫", "z11"));
            _timezoneList.Add(new WSTimeZone("Bougainville Standard Time", "(UTC+11:00) 布干维尔岛", "z11"));
            _timezoneList.Add(new WSTimeZone("Central Pacific Standard Time", "(UTC+11:00) 所罗门群岛，新喀里多尼亚", "z11"));
            _timezoneList.Add(new WSTimeZone("Sakhalin Standard Time", "(UTC+11:00) 萨哈林", "z11"));
            _timezoneList.Add(new WSTimeZone("Norfolk Standard Time", "(UTC+11:00) 诺福克岛", "z11"));
            _timezoneList.Add(new WSTimeZone("Magadan Standard Time", "(UTC+11:00) 马加丹", "z11"));
            _timezoneList.Add(new WSTimeZone("UTC+12", "(UTC+12:00) 协调世界时+12", "z12"));
            _timezoneList.Add(new WSTimeZone("New Zealand Standard Time", "(UTC+12:00) 奥克兰，惠灵顿", "z12"));
            _timezoneList.Add(new WSTimeZone("Kamchatka Standard Time", "(UTC+12:00) 彼得罗巴甫洛夫斯克-堪察加 - 旧用", "z12"));
            _timezoneList.Add(new WSTimeZone("Fiji Standard Time", "(UTC+12:00) 斐济", "z12"));
            _timezoneList.Add(new WSTimeZone("Russia Time Zone 11", "(UTC+12:00) 阿纳德尔，堪察加彼得罗巴甫洛夫斯克", "z12"));
            _timezoneList.Add(new WSTimeZone("Chatham Islands Standard Time", "(UTC+12:45) 查塔姆群岛", "z12:45"));
            _timezoneList.Add(new WSTimeZone("Tonga Standard Time", "(UTC+13:00) 努库阿洛法", "z13"));
            _timezoneList.Add(new WSTimeZone("UTC+13", "(UTC+13:00) 协调世界时+13", "z13"));
            _timezoneList.Add(new WSTimeZone("Samoa Standard Time", "(UTC+13:00) 萨摩亚群岛", "z13"));
            _timezoneList.Add(new WSTimeZone("Line Islands Standard Time", "(UTC+14:00) 圣诞岛", "z14"));
        }

        private void RegisterOnceTimerOutofScheduleTimeMsg()
        {
            // The timer manager calls ShowOutofScheduletimeMsg whenever the OUTOF_SCHEDULE_TIME
            // timer fires.
            OnceTimerMgr.GetInstance().Register(WSOnceTimer.OUTOF_SCHEDULE_TIME, ShowOutofScheduletimeMsg);
        }
        private void ShowOutofScheduletimeMsg(object[] parameters = null)
        {
            // The notice text arrives as the first parameter. With no parameters, nothing is
            // shown.
            if (parameters == null || parameters.Count() < 1)
            {
                return;
            }

            // The message is shown with an OK button and an Asterisk icon, and
            // ClientMgr.Comm_Landaren is the title.
            MessageBox.Show(parameters[0].ToString(), ClientMgr.Comm_Landaren, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
    }
}
