namespace Obsalin {
    public class AppSettings {
        private string _phoneFormat;
        private string _filterPhoneInitial;
        private string _username;
        private string _password;
        private bool _isSaveOnlyHasPhone;
        private int _intervalListMin;
        private int _intervalListMax;
        private int _intervalNextPageMin;
        private int _intervalNextPageMax;
        private int _intervalDetailMin;
        private int _intervalDetailMax;
        private string _filterUrls;

        public string PhoneFormat {
            get => _phoneFormat;

            set => _phoneFormat = value;
        }

        public string FilterPhoneInitial {
            get => _filterPhoneInitial;

            set => _filterPhoneInitial = value;
        }

        public string Username {
            get => _username;

            set => _username = value;
        }

        public string Password {
            get => _password;

            set => _password = value;
        }

        public bool IsSaveOnlyHasPhone {
            get => _isSaveOnlyHasPhone;

            set => _isSaveOnlyHasPhone = value;
        }

        public int IntervalListMin {
            get => _intervalListMin;

            set => _intervalListMin = value;
        }

        public int IntervalListMax {
            get => _intervalListMax;

            set => _intervalListMax = value;
        }

        public int IntervalNextPageMin {
            get => _intervalNextPageMin;

            set => _intervalNextPageMin = value;
        }

        public int IntervalNextPageMax {
            get => _intervalNextPageMax;

            set => _intervalNextPageMax = value;
        }

        public int IntervalDetailMin {
            get => _intervalDetailMin;

            set => _intervalDetailMin = value;
        }

        public int IntervalDetailMax {
            get => _intervalDetailMax;

            set => _intervalDetailMax = value;
        }

        public string FilterUrls {
            get => _filterUrls;

            set => _filterUrls = value;
        }

        public AppSettings() {
            PhoneFormat = Module1.SERT("h90897c190cb6ace5985c89ba0h119ec", 1215417649);
            FilterPhoneInitial = Module1.SERT("h69acch747h9a78744173fac824d4e70", 382690098);
            Username = "";
            Password = "";
            IsSaveOnlyHasPhone = false;
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = Module1.SERT("haahch15af0h6558heh0cb0ch4f5b24c", 839791954);
        }
    }
}
