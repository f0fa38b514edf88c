/*
 * Holds a SELECT column list that maps nutrient columns to display aliases, and at type load
 * derives a shorter list from it. QSelectWithNames is the source: a leading comma, then one
 * "column as 'alias'" item per nutrient. The static constructor runs CreateQueryForNutration once.
 * That method splits the list, drops two ranges located by exact item text, and stores what
 * remains both joined in needQuery and item by item in needQueryColumns. The name fields and the
 * two alias lists repeat aliases from QSelectWithNames, so an alias changed there stops matching
 * them unless they are edited too.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelriBex.Applications.Utils
{
    public static class Entractions
    {
        /// <summary>
        /// Equals the alias of me in QSelectWithNames. The next three fields likewise equal the
        /// aliases of MEdig, pro and lys.
        /// </summary>
        public static string me_name = "انرژی قابل متابولیسم (کیلوکالری)";
        public static string mediag_name = "انرژی قابل متابولیسم ظاهری (کیلو کالری)";
        public static string pro_name = "پروتئین خام کل %";
        public static string lys_name = "ليزين %";

        /// <summary>
        /// Items are separated by commas and no alias contains a comma, which the split in
        /// CreateQueryForNutration depends on. Some column names are in square brackets. The items
        /// from [dcad] on are preceded by a space, so they keep it after splitting.
        /// </summary>
        public static string QSelectWithNames = ",me as 'انرژی قابل متابولیسم (کیلوکالری)',MEdig as 'انرژی قابل متابولیسم ظاهری (کیلو کالری)',pro as 'پروتئین خام کل %',lys as 'ليزين %',met as 'متيونين %',cys as 'سيستين %',[met+cys] as 'م + س %',tre as 'ترئونین %',arzh as 'آرژنين %',iso as 'ايزولوسين %',los as 'لوسين %',val as 'والين %',his as 'هيستيدين %',trip as 'تريپتوفان %',gla as 'گلايسين %',ser as 'سرين %',[g+s] as 'گ + س %',fen as 'فنيل آلانين %',tiro as 'تيروزين %',[fen+tre] as 'ف + ت %',ala as 'آلانین %',asp as 'اسید آسپاراتیک %',aspar as 'آسپاراژین %',glu as 'اسید گلوتامیک %',hp as 'هیدروکسی پرولین %',prole as 'پرولین %',hlys as 'هیدروکسی لیزین %',gluta as 'گلوتامین %',taor as 'تائورین %',lysdig as 'ليزين SID %',metdig as 'متيونين SID %',cysdig as 'سيستين SID %',[met+cysdig] as 'م + س SID %',tredig as 'ترئونین SID %',arzhdig as 'آرژنين SID %',isodig as 'ايزولوسين SID %',losdig as 'لوسين SID %',valdig as 'والين SID %',hisdig as 'هيستيدين SID %',tripdig as 'تريپتوفان SID %',gladig as 'گلايسين SID %',serdig as 'سرين SID %',[g+sdig] as 'گ + س SID %',fendig as 'فنيل آلانين SID %',tirodig as 'تيروزين SID %',[fen+tredig] as 'ف + ت SID %',aladig as 'آلانین SID %',aspdig as 'اسید آسپاراتیک SID %',aspardig as 'آسپاراژین SID %',gludig as 'اسید گلوتامیک SID %',hpdig as 'هیدروکسی پرولین SID %',proledig as 'پرولین SID %',hlysdig as 'هیدروکسی لیزین SID %',glutadig as 'گلوتامین SID %',taordig as 'تائورین SID %',fatkham as 'چربي خام %',crostol as 'کلسترول %',plip as 'فسفولیپید %',acidfat as 'اسید چرب %',c6c8c10 as 'مجموع اسید چرب های C6+C8+C10 %',as120 as 'اسید چرب 12:0 ( لوریک اسید ) %',as140 as 'اسید چرب 14:0 ( میریستیک اسید ) %',as160 as 'اسید چرب 16:0 ( پالمیتیک اسید ) %',as180 as 'اسید چرب 18:0 ( استئاریک اسید ) %',as7161 as 'اسید چرب 16:1 (امگا 7 - پالمیتولئیک اسید ) %',as9181 as 'اسید چرب 18:1 (امگا 9 - اولئیک اسید  ) %',as200 as 'اسید چرب 20:0 ( آراشیدیک اسید ) %',as201 as 'اسید چرب 20:1 ( ایکوزنوئیک اسید ) %',as220 as 'اسید چرب 22:0 ( بهنیک اسید ) %',as9221 as 'اسید چرب 22:1 (امگا 9 - اروسیک اسید ) %',cam12 as 'اسید چرب اشباع <12 %',as6183 as 'اسید چرب 18:3 (امگا 6 - گاما لینولنیک اسید) %',as6204 as 'اسید چرب 20:4 (امگا 6 - آراشیدونیک اسید ) %',as3183 as 'اسید چرب 18:3 (امگا 3 - آلفا لینولنیک اسید) %',c18 as 'اسید چرب 18:2 ( امگا 6 - لینولئیک اسید) %',as3184 as 'اسید چرب 18:4 (امگا 3 - استئاریدونیک اسید) %',as3205 as 'اسید چرب 20:5 (امگا 3 - ایکوزاپنتانوییک اسید) %',as3225 as 'اسید چرب 22:5 (امگا 3 - دوکوساپنتانوئیک اسید) %',as3226 as 'اسید چرب 22:6 (امگا 3 - دوکوزاهگزانوئیک اسید) %',lig240 as 'اسید چرب 24:0 (لیگنوسریک اسید) %',[3b6] as 'نسبت امگا6 با امگا3 %',lcpvfa as 'کل LC-PUFA n-3',dm as 'ماده خشک %',fibrkham as 'فيبر خام %',nsha as 'نشاسته %',ghan as 'قند %',ash as 'خاکستر %',NDF as 'NDF %',ADF as 'ADF %',ca as 'کلسیم %',na as 'سدیم %',k as 'پتاسیم %',cl as 'کلر %',p as 'فسفر %',PTOTAL as 'فسفر كل %',PDASTRES as 'فسفر قابل دسترس %',mg as 'منیزم (mg/kg)',mn as 'منگنز (mg/kg)',zn as 'روی (mg/kg)',f as 'آهن (mg/kg)',cu as 'مس (mg/kg)',moli as 'مولیبدن (mg/kg)',se as 'سلنیوم (mg/kg)',i as 'ید (mg/kg)',korom as 'کروم (mg/kg)',flor as 'فلوئور (mg/kg)',van as 'واندیوم (mg/kg)',silic as 'سیلیکون (mg/kg)',si as 'کبالت (mg/kg)',s as 'گوگرد (mg/kg)',nik as 'نیکل (mg/kg)',ghal as 'قلع (mg/kg)',arsn as 'آرسنیک (mg/kg)',vita as 'ویتامین آ (IU/kg)',vitd as 'ویتامین دی (IU/kg)',vite as 'ویتامین ای (IU/kg)',vitk as 'ویتامین کا (mg/kg)',vitc as 'ویتامین سی (mg/kg)',b1 as 'تیامین ب 1 (mg/kg)',b2 as 'ریبوفلاوین ب 2 (mg/kg)',b6 as 'پیریدوکسین ب 6 (mg/kg)',b12 as 'کوبالامین ب 12 (mg/kg)',h as 'بیوتین ب 7 (mg/kg)',kolin as 'کولین (mg/kg)',folikasid as 'اسید فولیک ب 9 (mg/kg)',nia as 'نیاسین ب 3 (mg/kg)',asidpan as 'اسید پانتونیک  ب 5 (mg/kg)',b8 as 'مایواینوزیتول ب 8 (mg/kg)', [dcad] as 'mEq\\kg DCAB', osareeter as 'عصاره اتری %',weghitVolumn as 'وزن حجمی (Kq/m^3)',nfe as 'NFE %' ";

        /// <summary>
        /// Aliases of lys through taordig from QSelectWithNames, comma-separated without spaces:
        /// the plain entries followed by their SID forms.
        /// </summary>
        public static string QAcidsNames = "ليزين %,متيونين %,سيستين %,م + س %,ترئونین %,آرژنين %,ايزولوسين %,لوسين %,والين %,هيستيدين %,تريپتوفان %,گلايسين %,سرين %,گ + س %,فنيل آلانين %,تيروزين %,ف + ت %,آلانین %,اسید آسپاراتیک %,آسپاراژین %,اسید گلوتامیک %,هیدروکسی پرولین %,پرولین %,هیدروکسی لیزین %,گلوتامین %,تائورین %,ليزين SID %,متيونين SID %,سيستين SID %,م + س SID %,ترئونین SID %,آرژنين SID %,ايزولوسين SID %,لوسين SID %,والين SID %,هيستيدين SID %,تريپتوفان SID %,گلايسين SID %,سرين SID %,گ + س SID %,فنيل آلانين SID %,تيروزين SID %,ف + ت SID %,آلانین SID %,اسید آسپاراتیک SID %,آسپاراژین SID %,اسید گلوتامیک SID %,هیدروکسی پرولین SID %,پرولین SID %,هیدروکسی لیزین SID %,گلوتامین SID %,تائورین SID %";

        /// <summary>
        /// Aliases of fatkham through nfe, separated by comma and space. A split on ',' alone
        /// therefore leaves a leading space on every entry after the first.
        /// </summary>
        public static string QOtherNames = "چربي خام %, کلسترول %, فسفولیپید %, اسید چرب %, مجموع اسید چرب های C6+C8+C10 %, اسید چرب 12:0 ( لوریک اسید ) %, اسید چرب 14:0 ( میریستیک اسید ) %, اسید چرب 16:0 ( پالمیتیک اسید ) %, اسید چرب 18:0 ( استئاریک اسید ) %, اسید چرب 16:1 (امگا 7 - پالمیتولئیک اسید ) %, اسید چرب 18:1 (امگا 9 - اولئیک اسید  ) %, اسید چرب 20:0 ( آراشیدیک اسید ) %, اسید چرب 20:1 ( ایکوزنوئیک اسید ) %, اسید چرب 22:0 ( بهنیک اسید ) %, اسید چرب 22:1 (امگا 9 - اروسیک اسید ) %, اسید چرب اشباع <12 %, اسید چرب 18:3 (امگا 6 - گاما لینولنیک اسید) %, اسید چرب 20:4 (امگا 6 - آراشیدونیک اسید ) %, اسید چرب 18:3 (امگا 3 - آلفا لینولنیک اسید) %, اسید چرب 18:2 ( امگا 6 - لینولئیک اسید) %, اسید چرب 18:4 (امگا 3 - استئاریدونیک اسید) %, اسید چرب 20:5 (امگا 3 - ایکوزاپنتانوییک اسید) %, اسید چرب 22:5 (امگا 3 - دوکوساپنتانوئیک اسید) %, اسید چرب 22:6 (امگا 3 - دوکوزاهگزانوئیک اسید) %, اسید چرب 24:0 (لیگنوسریک اسید) %, نسبت امگا6 با امگا3 %, کل LC-PUFA n-3, ماده خشک %, فيبر خام %, نشاسته %, قند %, خاکستر %, NDF %, ADF %, کلسیم %, سدیم %, پتاسیم %, کلر %, فسفر %, فسفر كل %, فسفر قابل دسترس %, منیزم (mg/kg), منگنز (mg/kg), روی (mg/kg), آهن (mg/kg), مس (mg/kg), مولیبدن (mg/kg), سلنیوم (mg/kg), ید (mg/kg), کروم (mg/kg), فلوئور (mg/kg), واندیوم (mg/kg), سیلیکون (mg/kg), کبالت (mg/kg), گوگرد (mg/kg), نیکل (mg/kg), قلع (mg/kg), آرسنیک (mg/kg), ویتامین آ (IU/kg), ویتامین دی (IU/kg), ویتامین ای (IU/kg), ویتامین کا (mg/kg), ویتامین سی (mg/kg), تیامین ب 1 (mg/kg), ریبوفلاوین ب 2 (mg/kg), پیریدوکسین ب 6 (mg/kg), کوبالامین ب 12 (mg/kg), بیوتین ب 7 (mg/kg), کولین (mg/kg), اسید فولیک ب 9 (mg/kg), نیاسین ب 3 (mg/kg), اسید پانتونیک  ب 5 (mg/kg), مایواینوزیتول ب 8 (mg/kg), mEq\\kg DCAB, عصاره اتری %, وزن حجمی (Kq/m^3), NFE %";

        /// <summary>
        /// Both are filled by CreateQueryForNutration, which the static constructor calls once.
        /// needQuery is overwritten, while needQueryColumns is appended to and never cleared, so a
        /// second call would double its entries.
        /// </summary>
        public static string needQuery = string.Empty;
        public static List<string> needQueryColumns = new List<string>();

        /// <summary>
        /// Runs before any static member is first read from outside, so needQuery and
        /// needQueryColumns are filled by then.
        /// </summary>
        static Entractions()
        {
            CreateQueryForNutration();
        }

        private static void CreateQueryForNutration()
        {
            // Remove(0, 1) strips the leading comma so the first item is not empty. The split then
            // yields one item per column, and any space after a comma stays on its item.
            var list = QSelectWithNames.Remove(0, 1).Split(',').ToList();
            string needColumn = string.Empty;

            // s and e bound the first range to drop, and k and y the second. An index left at 0
            // because its marker was not found either empties its range or, for s or k, makes the
            // range start at the first item.
            int s = 0;
            int e = 0;
            int k = 0;
            int y = 0;

            // Starts at 1 because item 0 is me, which is no marker. Markers match by exact text,
            // so they must carry no leading space and must spell their aliases as QSelectWithNames
            // does.
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i].Equals("mg as 'منیزم (mg/kg)'"))
                {
                    s = i;
                    continue;
                }
                if (list[i].Equals("h as 'بیوتین ب 7 (mg/kg)'"))
                {
                    e = i;
                    continue;
                }
                if (list[i].Equals("folikasid as 'اسید فولیک ب 9 (mg/kg)'"))
                {
                    k = i;
                    continue;
                }
                if (list[i].Equals("b8 as 'مایواینوزیتول ب 8 (mg/kg)'"))
                {
                    y = i;
                    continue;
                }
            }

            // Both ranges are inclusive. mg through h gives 27 items and folikasid through b8
            // gives 4. kolin lies between h and folikasid, so it stays.
            List<string> removelist = new List<string>();

            for (int i = s; i <= e; i++)
            {
                removelist.Add(list[i]);
            }
            for (int i = k; i <= y; i++)
            {
                removelist.Add(list[i]);
            }
            // Items are removed by value after all indexes were read, so no removal can shift a
            // range. List.Remove deletes only the first equal item.
            foreach (var item in removelist)
            {
                list.Remove(item);
            }

            // The kept items, still in source order and with any leading space, go into the
            // comma-joined string and unchanged into needQueryColumns.
            foreach (var item in list)
            {
                needColumn += item + ",";
                needQueryColumns.Add(item);
            }

            // Cuts the comma added after the last item, so unlike QSelectWithNames, needQuery has
            // neither a leading nor a trailing comma.
            needQuery = needColumn.Remove(needColumn.Length - 1, 1);
        }
    }
}
