/*
 * Copy entry (one row of SheetCopy) that sets its inherited id, flag and language fields from
 * constructor arguments. The arguments follow SheetCopy's labels order, which differs from
 * DTranslation's own constructor, so each one is assigned by name.
 */
namespace DataTypes {
    public class Copy : DTranslation {
        public Copy() { }

        public Copy(string id, bool overrideToAllcaps, string en, string de, string es, string zh_CN, string zh_TW,
            string ja, string ko, string fr, string it, string pt_PT, string ru, string ar, string car) {
            this.id = id;
            this.overrideToAllcaps = overrideToAllcaps;
            this.en = en;
            this.de = de;
            this.es = es;
            this.zh_CN = zh_CN;
            this.zh_TW = zh_TW;
            this.ja = ja;
            this.ko = ko;
            this.fr = fr;
            this.it = it;
            this.pt_PT = pt_PT;
            this.ru = ru;
            this.ar = ar;
            this.car = car;
        }
    }
}
