/*
 * Defines plain records for share messages and quotes, and SheetQuote, a table of quote rows held
 * in a private array that each instance builds when it is constructed. Callers reach a row by
 * position, by id string through a linear scan, by a named property bound to one fixed position,
 * or by foreach through a nested enumerator that reads the same array on every step. No member
 * adds, removes or reorders rows, yet ToArray returns the live array, so writes made through it
 * show up in every other accessor. Names and positions follow array order, so inserting or
 * removing a row shifts every later mapping.
 */
using System;
using System.Collections;

namespace DataTypes {
    /// <summary>
    /// Record that pairs a share message with an id and a category from eShareType. It has no
    /// behaviour beyond holding three public fields, and callers may overwrite them at any time.
    /// </summary>
    public class ShareText {
        /// <summary>
        /// Share categories stored as int values. Standard and Good are both 0, so they compare
        /// equal, a switch cannot list both as separate case labels, and Enum.ToString on the value
        /// 0 may return either name. NULL is -1 and is the only negative member, so it never
        /// collides with another category. The remaining members run from 1 to 16 without gaps.
        /// </summary>
        public enum eShareType {
            Standard = 0,
            NULL = -1,
            /// <summary>
            /// Shares the value 0 with Standard, so a value read back as Good cannot be told apart
            /// from Standard.
            /// </summary>
            Good = 0,
            Crap = 1,
            Outatime = 2,
            RadRexV8 = 3,
            VoxeyLady = 4,
            Tank = 5,
            GTR = 6,
            PewDiePie = 7,
            Yogscast = 8,
            WongMobile = 9,
            Vagabond = 10,
            r34panthaa = 11,
            Tactical = 12,
            JackSepticEye = 13,
            RomanAtwod = 14,
            Trike = 15,
            CorvetteC6Z06 = 16
        }

        /// <summary>
        /// Identifier for the message. Nothing in this class checks it for null or for uniqueness.
        /// </summary>
        public string id;
        /// <summary>
        /// Message text, stored exactly as given with no length or null check.
        /// </summary>
        public string shareString;
        public eShareType shareType;

        /// <summary>
        /// Leaves id and shareString null and shareType at 0, which reads as both Standard and
        /// Good. Callers fill in the fields afterwards.
        /// </summary>
        public ShareText() { }

        /// <summary>
        /// Copies the three arguments without validation, so null strings or an integer cast to
        /// eShareType outside its members are stored unchanged.
        /// </summary>
        public ShareText(string id, string shareString, eShareType shareType) {
            this.id = id;
            this.shareString = shareString;
            this.shareType = shareType;
        }
    }

    /// <summary>
    /// One quote row. id is the key used by SheetQuote's string indexer, quote is the text and who
    /// is the attribution.
    /// </summary>
    public class Quote {
        public string id;
        public string quote;
        /// <summary>
        /// For table rows with no attribution this holds String.Empty, never null, so an empty
        /// check rather than a null check detects a missing attribution.
        /// </summary>
        public string who;

        /// <summary>
        /// Leaves all three fields null. A row built this way would match the string indexer only
        /// for a null id.
        /// </summary>
        public Quote() { }

        /// <summary>
        /// Stores the arguments unchanged. SheetQuote builds every one of its rows through this
        /// constructor.
        /// </summary>
        public Quote(string id, string quote, string who) {
            this.id = id;
            this.quote = quote;
            this.who = who;
        }
    }

    /// <summary>
    /// Quote table exposed as a non-generic IEnumerable, so foreach yields object items. A foreach
    /// with an explicit Quote loop variable casts each item implicitly. _rows is an instance field
    /// with an initialiser, so each SheetQuote gets its own array and its own Quote objects.
    /// </summary>
    public class SheetQuote : IEnumerable {
        /// <summary>
        /// Fixed timestamp assigned at construction. Nothing in this class reads or updates it, so
        /// it does not track changes made to the rows.
        /// </summary>
        public DateTime updated = new DateTime(2017, 3, 29, 1, 19, 50);
        /// <summary>
        /// Column captions, one per Quote field in constructor order: id, quote text, attribution.
        /// No member reads them or checks them against the rows.
        /// </summary>
        public string[] labels = { "id", "string quote", "string who" };

        /// <summary>
        /// Rows in display order. There are 113 entries with ids quote1 through quote114 and no
        /// quote95. Up to quote94, a row's position is its id number minus one (quote10 is at 9).
        /// From quote96 on, it is the number minus two (quote114 is at 112). Every named property
        /// and integer lookup depends on this order, so adding or removing a row here also means
        /// updating the property list below. One text ends in a newline escape and one is wrapped
        /// in literal double quotes.
        /// </summary>
        private Quote[] _rows = {
            new Quote("quote1","I live my life a quarter mile at a time. For those ten seconds or less, I'm free.","Dominic Toretto"),
            new Quote("quote2","I feel the need for speed!","Maverick"),
            new Quote("quote3","When this baby hits 88 miles per hour... you're gonna see some serious !@*#."  ,"Dr. Emmett Brown"),
            new Quote("quote4","Roads? Where we're going, we don't need roads.","Dr. Emmett Brown"),
            new Quote("quote5","Nobody remembers the guy who finished second but the guy who finished second","Bobby Unser"),
            new Quote("quote6","You win some, you lose some, you wreck some","Dale Ernhardt Sr."),
            new Quote("quote7","Aerodynamics are for people who can’t build engines.","Enzo Ferrari"),
            new Quote("quote8","Auto racing, bull fighting, and mountain climbing are the only real sports… all the others are games.","Ernest Hemingway"),
            new Quote("quote9","Race cars are neither beautiful nor ugly. They become beautiful when they win.","Enzo Ferrari"),
            new Quote("quote10","If you’re in control, you’re not going fast enough.","Parnelli Jones"),
            new Quote("quote11","Speed has never killed anyone. Suddenly becoming stationary… that’s what gets you.","Jeremy Clarkson"),
            new Quote("quote12","Auto racing began 5 minutes after the second car was built.","Henry Ford"),
            new Quote("quote13","The crashes people remember, but drivers remember the near misses.","Mario Andretti"),
            new Quote("quote14","If everything seems under control, you're not going fast enough","Mario Andretti"),
            new Quote("quote15","Finishing races is important, but racing is more important.","Dale Earnhardt"),
            new Quote("quote16","It must be the car. Chicks always dig the car.","Batman"),
            new Quote("quote17","Put the pedal to the metal and the thing to the floor","Smokey & The Bandit"),
            new Quote("quote18","KA-CHOW!!!","Lightning McQueen"),
            new Quote("quote19","Speed. To be able to control it. To know that I can control something that's out of control.","Cole Trickle"),
            new Quote("quote20","When the rear end's loose, the car's fast. Loose is fast, and on the edge of out of control.","Harry Hogge"),
            new Quote("quote21","Happiness isn't around the corner. It is the corner!",String.Empty),
            new Quote("quote22","I drift not because it is a quickest way around a corner, but the most exciting","Keiichi Tsuchiya"),
            new Quote("quote23","Keep Calm and Drift","Ancient English Proverb"),
            new Quote("quote24","Buckle Up!","Someone's Mom"),
            new Quote("quote25","Get your motor running. Head out on the highway.","Steppenwolf"),
            new Quote("quote26","Fast cars are my only vice","Michael Bay"),
            new Quote("quote27","I know a lot about cars, man. I can look at any car's headlights and tell you exactly which way it's coming.","Mitch Hedberg"),
            new Quote("quote28","I've got the fastest set of wheels in town.","The Beach Boys"),
            new Quote("quote29","I love fast cars...and to go too fast in them.","Lara Flynn Boyle"),
            new Quote("quote30","Remember; the car is you, you are the car.","Memphis Raines"),
            new Quote("quote31","Ask any racer. It don't matter if you win by an inch or a mile. Winning's winning.","Dominic Toretto"),
            new Quote("quote32","If you ain't first, you're last.","Ricky Bobby"),
            new Quote("quote33","I wanna go fast! ","Ricky Bobby"),
            new Quote("quote34","Our Lady of Blessed Acceleration, don't fail us now!","Elwood Blues"),
            new Quote("quote35","My driving is rivaled only by the lightning bolts from the heavens!","The Sheik"),
            new Quote("quote36","Auto racing is boring except when a car is going at least 172 miles per hour upside down.","Dave Barry"),
            new Quote("quote37","Burn some dust here. Eat my rubber.","Clark Griswold"),
            new Quote("quote38","Always leave two black stripes from the exit of one corner to the braking zone of the next","Mark Donohue"),
            new Quote("quote39","You're lucky that hundred shot of NOS didn't blow the welds on the intake!","Dominic Toretto"),
            new Quote("quote40","A man with priorities so far out of whack doesn't deserve such a fine automobile.","Ferris Bueller"),
            new Quote("quote41","Always focus on the front windshield and not the rearview mirror.","Colin Powell"),
            new Quote("quote42","What's behind you doesn't matter.","Enzo Ferrari"),
            new Quote("quote43","Once you’ve raced, you never forget it…and you never get over it.","Richard Childress"),
            new Quote("quote44","There’s no secret. You just press the accelerator to the floor and steer left.","Bill Vukovich"),
            new Quote("quote45","Each driver has its limit. My limit is a little bit further than others.","Ayrton Senna"),
            new Quote("quote46","Faster, faster, faster, until the thrill of speed overcomes the fear of death…","Hunter S Thompson"),
            new Quote("quote47","Turbochargers are for people who cant build engines.","Keith Duckworth"),
            new Quote("quote48","To finish first, you must first finish.","Juan Manuel Fangio"),
            new Quote("quote49","I make my cars to go, not to stop.","Ettore Bugatti"),
            new Quote("quote50","Second place is just the first-place loser.","Dale Earnhardt"),
            new Quote("quote51","Never lend your car to anyone to whom you have given birth.","Erma Bombeck"),
            new Quote("quote52","Racing is the best way to convert money into noise.",String.Empty),
            new Quote("quote53","Money may not buy happiness, but I'd rather cry in a Jaguar than on a bus.","Françoise Sagan"),
            new Quote("quote54","Straight roads are for fast cars, turns are for fast drivers.","Colin McRae"),
            new Quote("quote55","The best way to make a small fortune in racing is to start with a large one and work down from there.",String.Empty),
            new Quote("quote56","If you don't come walking back to the pits every once in a while holding a steering wheel, you're not trying hard enough.","Mario Andretti"),
            new Quote("quote57","I was doing fine until about mid-corner when I ran out of talent.","Tom Fowler"),
            new Quote("quote58","Horsepower is how hard you hit the wall. Torque is how far you take the wall with you.",String.Empty),
            new Quote("quote59","It's not when you brake but when you take them off that counts.","Jackie Stewart"),
            new Quote("quote60","It is more fun to drive a slow car fast than to drive a fast car slow.","Abner Perney"),
            new Quote("quote61","Friends don't let friends apex early.",String.Empty),
            new Quote("quote62","If I had all the money I'd spent on cars...I'd spend it all on cars.","Scott Fisher"),
            new Quote("quote63","If in doubt, flat out!","Colin McRae"),
            new Quote("quote64","I wired my gas pedal to my stereo, so now when I crank up the volume the car accelerates.","Jarod Kintz"),
            new Quote("quote65","Patience is something you admire in the driver behind you and scorn in the one ahead.","Mac McCleary"),
            new Quote("quote66","I drive way too fast to worry about cholesterol.",String.Empty),
            new Quote("quote67","Never drive faster than your guardian angel can fly.",String.Empty),
            new Quote("quote68","You never really learn to swear until you learn to drive.",String.Empty),
            new Quote("quote69","I'm all about sharing the road with other drivers - as long as they use the part that's behind me.",String.Empty),
            new Quote("quote70","Life is too short for traffic.","Dan Bellack"),
            new Quote("quote71","Walking isn't a lost art — one must, by some means, get to the garage.","Evan Esar"),
            new Quote("quote72","The first rule of Italian driving. What's-a-behind me, does not-a-matter.","Franco"),
            new Quote("quote73","Fifty-five is fast enough to kill you, but slow enough to make you think you're safe.","Bannon"),
            new Quote("quote74","This car's only got two speeds; 'Fast' and 'WOW!?'","Gadgetmobile"),
            new Quote("quote75","This is where mechanical excellence and one-thousand four-hundred horsepower pays off.","Mr. Eddy"),
            new Quote("quote76","Without a real car, I'm only half a man.","Jim Douglas"),
            new Quote("quote77","I'm a fuel injected suicide machine. I am the rocker, I am the roller, I am the out-of-controller!","Nightrider "),
            new Quote("quote78","I'm just here for the gasoline.","Mad Max"),
            new Quote("quote79","Right now I'm a race car and you got me in the red.","Vincent Vega"),
            new Quote("quote80","I'm goin' to need a fast car. Faster than that.","Bandit"),
            new Quote("quote81","I care more about my car than I do about most people.",String.Empty),
            new Quote("quote82","When the going gets tough, the tough get ... more horsepower!","Brenda Priddy"),
            new Quote("quote83","I like anything fast enough to do something stupid in.","Xander Cage"),
            new Quote("quote84","To the man who has a fast car, everything he encounters is a checkpoint",String.Empty),
            new Quote("quote85","Drive like no police are watching",String.Empty),
            new Quote("quote86","Even if you’re on the right track, you’ll get run over if you just sit there.",String.Empty),
            new Quote("quote87","I’d rather drive in the fast lane and crash than be stuck in the slow lane forever",String.Empty),
            new Quote("quote88","I don't care what you drive as long as it has three pedals",String.Empty),
            new Quote("quote89","Leave nothing but skidmarks",String.Empty),
            new Quote("quote90","Drive it like you stole it",String.Empty),
            new Quote("quote91","I came. I drifted. I crashed!",String.Empty),
            new Quote("quote92","Thou shalt not drive automatic",String.Empty),
            new Quote("quote93","There are no boring cars, just boring drivers",String.Empty),
            new Quote("quote94","It's more than cars. It's a community",String.Empty),
            new Quote("quote96","Do you even drift bro?",String.Empty),
            new Quote("quote97","Education is important. But racecar is importanter",String.Empty),
            new Quote("quote98","The more people I meet the more I like cars",String.Empty),
            new Quote("quote99","Legends aren't born. They are built",String.Empty),
            new Quote("quote100","Smoke tires, not drugs",String.Empty),
            new Quote("quote101","When life begins to pass you by... just downshift",String.Empty),
            new Quote("quote102","For some it's just a car, for others it's a lifestyle",String.Empty),
            new Quote("quote103","Good drivers have dead flies on their side windows",String.Empty),
            new Quote("quote104","Driving starts when I steer the car with the throttle instead of the steering wheel.\n","Walter Röhrl"),
            new Quote("quote105","Ride or Die","Letty"),
            new Quote("quote106","Do or do not, there is no try","Yoda"),
            new Quote("quote107","If you’re not scared you’re not going fast enough","Mario Andretti"),
            new Quote("quote108","The answer is always Miata",String.Empty),
            new Quote("quote109","Cowards men see death many times, the brave men see it only one time","Juan Manuel Fangio"),
            new Quote("quote110","Trackday Bro!","Regular Car Reviews"),
            new Quote("quote111","Ejecto seato cuz!",String.Empty),
            new Quote("quote112","As I lay rubber down the street, I pray for traction I can keep",String.Empty),
            new Quote("quote113","Headlights go up, headlights go down","Regular Car Reviews"),
            new Quote("quote114","\"YOU PASSED THE TEST LIKE ALL THE REST!\"","Regular Car Reviews")
        };

        /// <summary>
        /// Returns a fresh SheetEnumerator on each call, positioned before the first row. Nested or
        /// repeated foreach loops therefore keep independent positions over the same array.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return new SheetEnumerator(this);
        }

        /// <summary>
        /// Row count read from the array on each call. With the current table it is 113, one less
        /// than the highest id number because quote95 is absent.
        /// </summary>
        public int Length { get { return _rows.Length; } }
        /// <summary>
        /// Zero-based position lookup with no bounds check of its own. An index below 0, or at or
        /// past Length, throws IndexOutOfRangeException from the array access. Position and id
        /// number diverge after row 93, so this[94] is quote96.
        /// </summary>
        public Quote this[int idx] { get { return _rows[idx]; } }

        /// <summary>
        /// Looks a row up by its exact id, scanning from the start and returning the first match,
        /// so lookup time grows with the row count. An id that is not in the table, including
        /// quote95, yields null rather than an exception, so callers must check the result.
        /// </summary>
        public Quote this[string id] {
            get {
                // Walks rows in array order, so if two rows ever shared an id the earlier one
                // would always be returned.
                for(int a = 0; a < _rows.Length; a++) {
                    // String == compares ordinally and case-sensitively, so "Quote1" or "quote01"
                    // do not match quote1. A null argument matches no current row, because every
                    // row is built with a non-null id.
                    if(_rows[a].id == id) {
                        return _rows[a];
                    }
                }

                // Reached only when the whole array was scanned without a match, which includes
                // the case of an empty table.
                return null;
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy. Assigning an element through the result
        /// replaces that row for the indexers, the named properties and any later enumeration, and
        /// the Quote objects are shared as well.
        /// </summary>
        public Quote[] ToArray() { return _rows; }
        /// <summary>
        /// Each named property reads one fixed position and never searches by id, so it returns
        /// whatever row sits there, including any row replaced through ToArray.
        /// </summary>
        public Quote quote1 { get { return _rows[0]; } }
        public Quote quote2 { get { return _rows[1]; } }
        public Quote quote3 { get { return _rows[2]; } }
        public Quote quote4 { get { return _rows[3]; } }
        public Quote quote5 { get { return _rows[4]; } }
        public Quote quote6 { get { return _rows[5]; } }
        public Quote quote7 { get { return _rows[6]; } }
        public Quote quote8 { get { return _rows[7]; } }
        public Quote quote9 { get { return _rows[8]; } }
        public Quote quote10 { get { return _rows[9]; } }
        public Quote quote11 { get { return _rows[10]; } }
        public Quote quote12 { get { return _rows[11]; } }
        public Quote quote13 { get { return _rows[12]; } }
        public Quote quote14 { get { return _rows[13]; } }
        public Quote quote15 { get { return _rows[14]; } }
        public Quote quote16 { get { return _rows[15]; } }
        public Quote quote17 { get { return _rows[16]; } }
        public Quote quote18 { get { return _rows[17]; } }
        public Quote quote19 { get { return _rows[18]; } }
        public Quote quote20 { get { return _rows[19]; } }
        public Quote quote21 { get { return _rows[20]; } }
        public Quote quote22 { get { return _rows[21]; } }
        public Quote quote23 { get { return _rows[22]; } }
        public Quote quote24 { get { return _rows[23]; } }
        public Quote quote25 { get { return _rows[24]; } }
        public Quote quote26 { get { return _rows[25]; } }
        public Quote quote27 { get { return _rows[26]; } }
        public Quote quote28 { get { return _rows[27]; } }
        public Quote quote29 { get { return _rows[28]; } }
        public Quote quote30 { get { return _rows[29]; } }
        public Quote quote31 { get { return _rows[30]; } }
        public Quote quote32 { get { return _rows[31]; } }
        public Quote quote33 { get { return _rows[32]; } }
        public Quote quote34 { get { return _rows[33]; } }
        public Quote quote35 { get { return _rows[34]; } }
        public Quote quote36 { get { return _rows[35]; } }
        public Quote quote37 { get { return _rows[36]; } }
        public Quote quote38 { get { return _rows[37]; } }
        public Quote quote39 { get { return _rows[38]; } }
        public Quote quote40 { get { return _rows[39]; } }
        public Quote quote41 { get { return _rows[40]; } }
        public Quote quote42 { get { return _rows[41]; } }
        public Quote quote43 { get { return _rows[42]; } }
        public Quote quote44 { get { return _rows[43]; } }
        public Quote quote45 { get { return _rows[44]; } }
        public Quote quote46 { get { return _rows[45]; } }
        public Quote quote47 { get { return _rows[46]; } }
        public Quote quote48 { get { return _rows[47]; } }
        public Quote quote49 { get { return _rows[48]; } }
        public Quote quote50 { get { return _rows[49]; } }
        public Quote quote51 { get { return _rows[50]; } }
        public Quote quote52 { get { return _rows[51]; } }
        public Quote quote53 { get { return _rows[52]; } }
        public Quote quote54 { get { return _rows[53]; } }
        public Quote quote55 { get { return _rows[54]; } }
        public Quote quote56 { get { return _rows[55]; } }
        public Quote quote57 { get { return _rows[56]; } }
        public Quote quote58 { get { return _rows[57]; } }
        public Quote quote59 { get { return _rows[58]; } }
        public Quote quote60 { get { return _rows[59]; } }
        public Quote quote61 { get { return _rows[60]; } }
        public Quote quote62 { get { return _rows[61]; } }
        public Quote quote63 { get { return _rows[62]; } }
        public Quote quote64 { get { return _rows[63]; } }
        public Quote quote65 { get { return _rows[64]; } }
        public Quote quote66 { get { return _rows[65]; } }
        public Quote quote67 { get { return _rows[66]; } }
        public Quote quote68 { get { return _rows[67]; } }
        public Quote quote69 { get { return _rows[68]; } }
        public Quote quote70 { get { return _rows[69]; } }
        public Quote quote71 { get { return _rows[70]; } }
        public Quote quote72 { get { return _rows[71]; } }
        public Quote quote73 { get { return _rows[72]; } }
        public Quote quote74 { get { return _rows[73]; } }
        public Quote quote75 { get { return _rows[74]; } }
        public Quote quote76 { get { return _rows[75]; } }
        public Quote quote77 { get { return _rows[76]; } }
        public Quote quote78 { get { return _rows[77]; } }
        public Quote quote79 { get { return _rows[78]; } }
        public Quote quote80 { get { return _rows[79]; } }
        public Quote quote81 { get { return _rows[80]; } }
        public Quote quote82 { get { return _rows[81]; } }
        public Quote quote83 { get { return _rows[82]; } }
        public Quote quote84 { get { return _rows[83]; } }
        public Quote quote85 { get { return _rows[84]; } }
        public Quote quote86 { get { return _rows[85]; } }
        public Quote quote87 { get { return _rows[86]; } }
        public Quote quote88 { get { return _rows[87]; } }
        public Quote quote89 { get { return _rows[88]; } }
        public Quote quote90 { get { return _rows[89]; } }
        public Quote quote91 { get { return _rows[90]; } }
        public Quote quote92 { get { return _rows[91]; } }
        public Quote quote93 { get { return _rows[92]; } }
        /// <summary>
        /// Last property whose position equals its number minus one: quote94 reads position 93.
        /// </summary>
        public Quote quote94 { get { return _rows[93]; } }
        /// <summary>
        /// There is no quote95 property, matching the gap in the table. From here on, each property
        /// reads the position two below its number, so quote96 reads position 94.
        /// </summary>
        public Quote quote96 { get { return _rows[94]; } }
        public Quote quote97 { get { return _rows[95]; } }
        public Quote quote98 { get { return _rows[96]; } }
        public Quote quote99 { get { return _rows[97]; } }
        public Quote quote100 { get { return _rows[98]; } }
        public Quote quote101 { get { return _rows[99]; } }
        public Quote quote102 { get { return _rows[100]; } }
        public Quote quote103 { get { return _rows[101]; } }
        public Quote quote104 { get { return _rows[102]; } }
        public Quote quote105 { get { return _rows[103]; } }
        public Quote quote106 { get { return _rows[104]; } }
        public Quote quote107 { get { return _rows[105]; } }
        public Quote quote108 { get { return _rows[106]; } }
        public Quote quote109 { get { return _rows[107]; } }
        public Quote quote110 { get { return _rows[108]; } }
        public Quote quote111 { get { return _rows[109]; } }
        public Quote quote112 { get { return _rows[110]; } }
        public Quote quote113 { get { return _rows[111]; } }
        /// <summary>
        /// Final row, at position 112, which is Length minus one. A row appended to the table has
        /// no named property until one is added after this line.
        /// </summary>
        public Quote quote114 { get { return _rows[112]; } }
        
        /// <summary>
        /// Non-generic enumerator over a SheetQuote. As a nested class it can read the private
        /// _rows of the table it was given. It reads that array on every call rather than taking a
        /// snapshot, so rows swapped in through ToArray during iteration are seen.
        /// </summary>
        private class SheetEnumerator : IEnumerator {
            /// <summary>
            /// Table being walked, set once by the constructor.
            /// </summary>
            private SheetQuote t;
            /// <summary>
            /// Current position. It starts at -1 so that the first MoveNext lands on row 0.
            /// </summary>
            int idx = -1;

            /// <summary>
            /// Stores only the table reference and copies no rows, so the enumerator stays tied to
            /// that instance's live array.
            /// </summary>
            public SheetEnumerator(SheetQuote t) {
                this.t = t;
            }

            /// <summary>
            /// Advances one row and reports whether a row is available. It never moves past the
            /// last index: once idx equals Length minus one it returns false and leaves idx
            /// unchanged, so repeated calls after the end keep returning false.
            /// </summary>
            public bool MoveNext() {
                // Example with 113 rows: calls one through 113 move idx from -1 up to 112 and
                // return true. On the 114th call the test 112 < 112 fails and it returns false.
                // With an empty table, 0 is not below -1, so the very first call returns false.
                if(idx<t._rows.Length-1) {
                    idx++;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Returns to the before-first position, so the next MoveNext starts again at row 0.
            /// </summary>
            public void Reset() {
                idx = -1;
            }

            /// <summary>
            /// Reads the row at idx with no state check. Before the first MoveNext, or after Reset,
            /// idx is -1 and the access throws IndexOutOfRangeException. After enumeration ends,
            /// idx stays on the last index, so the last row is returned again.
            /// </summary>
            public object Current { get { return t._rows[idx]; } }
        }
    }
}
