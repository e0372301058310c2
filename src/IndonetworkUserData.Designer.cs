namespace Obsalin {
    public class IndonetworkUserData {
        private string _about;
        private bool _anonymous;
        private bool _hasPhone;
        private int _id;
        private IndonetworkUserImages[] _images;
        private bool _isBanned;
        private bool _isBusiness;
        private bool _isPhoneVisible;
        private string _lang;
        private object _locations;
        private string _name;
        private bool _nameProvided;
        private string _phone;
        private IndonetworkShowroomAddress _showroomAddress;
        private string _verificationStatus;

        public string about {
            get => _about;

            set => _about = value;
        }

        public bool anonymous {
            get => _anonymous;

            set => _anonymous = value;
        }

        public bool has_phone {
            get => _hasPhone;

            set => _hasPhone = value;
        }

        public int id {
            get => _id;

            set => _id = value;
        }

        public IndonetworkUserImages [] images {
            get => _images;

            set => _images = value;
        }

        public bool is_banned {
            get => _isBanned;

            set => _isBanned = value;
        }

        public bool is_business {
            get => _isBusiness;

            set => _isBusiness = value;
        }

        public bool is_phone_visible {
            get => _isPhoneVisible;

            set => _isPhoneVisible = value;
        }

        public string lang {
            get => _lang;

            set => _lang = value;
        }

        public object locations {
            get => _locations;

            set => _locations = value;
        }

        public string name {
            get => _name;

            set => _name = value;
        }

        public bool name_provided {
            get => _nameProvided;

            set => _nameProvided = value;
        }

        public string phone {
            get => _phone;

            set => _phone = value;
        }

        public IndonetworkShowroomAddress showroom_address {
            get => _showroomAddress;

            set => _showroomAddress = value;
        }

        public string verification_status {
            get => _verificationStatus;

            set => _verificationStatus = value;
        }
    }
}
