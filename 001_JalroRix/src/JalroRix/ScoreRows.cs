/*
 * Holds two bindable row models for a WPF scoreboard: one for entering a team's round result and
 * bonus, and one for entering a correction to a team's total. Each setter stores a value only when
 * it differs, then raises PropertyChanged for itself and for every derived display property that
 * reads it, so bound text and brushes refresh together. Numeric entry fields keep a trimmed string
 * beside a clamped integer: setting the integer rewrites the string, and setting a parseable
 * string rewrites the integer. Derived and transient members carry JsonIgnore, so System.Text.Json
 * serialization writes only the stored values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace JalroRix
{
    /// <summary>
    /// One team's row for the current round. Its answer, entry and bonus flags feed the status
    /// text, markers and marker colour shown in the grid.
    /// </summary>
    internal sealed class ScoreRow : INotifyPropertyChanged
    {
        public int TeamNumber { get; set; }
        public string TeamId { get; set; } = string.Empty;
        public string TeamName { get; set; } = string.Empty;

        private int _bonusScore;
        private int _roundScore;
        private int _totalScore;
        private bool _entered;
        private bool _bonusReady;
        private bool _wordBonusApplied;
        private bool _answerCorrect;

        /// <summary>
        /// Position of the row in the visible list; only the three alternating brushes read it,
        /// which is why each change re-raises all three.
        /// </summary>
        private int _displayIndex;

        public int DisplayIndex
        {
            get => _displayIndex;
            set
            {
                if (_displayIndex == value)
                {
                    return;
                }

                _displayIndex = value;
                OnPropertyChanged(nameof(DisplayIndex));
                OnPropertyChanged(nameof(RowBrush));
                OnPropertyChanged(nameof(ScoreButtonBrush));
                OnPropertyChanged(nameof(ScoreButtonForeground));
            }
        }

        public int RoundScore
        {
            get => _roundScore;
            set
            {
                if (_roundScore == value)
                {
                    return;
                }

                _roundScore = value;
                OnPropertyChanged(nameof(RoundScore));
                OnPropertyChanged(nameof(StatusText));
                OnPropertyChanged(nameof(EnteredMarkerBrush));
            }
        }

        public int TotalScore
        {
            get => _totalScore;
            set
            {
                if (_totalScore == value)
                {
                    return;
                }

                _totalScore = value;
                OnPropertyChanged(nameof(TotalScore));
            }
        }

        private string _answer = string.Empty;

        public string Answer
        {
            get => _answer;
            set
            {
                if (_answer == value)
                {
                    return;
                }

                _answer = value;
                OnPropertyChanged(nameof(Answer));
                OnPropertyChanged(nameof(StatusText));
                OnPropertyChanged(nameof(EnteredMarker));
            }
        }

        /// <summary>
        /// The entry flag is the main branch in StatusText, EnteredMarker and NotEnteredMarker, so
        /// all of them are re-raised along with the marker colour.
        /// </summary>
        public bool Entered
        {
            get => _entered;
            set
            {
                if (_entered == value)
                {
                    return;
                }

                _entered = value;
                OnPropertyChanged(nameof(Entered));
                OnPropertyChanged(nameof(StatusText));
                OnPropertyChanged(nameof(EnteredMarker));
                OnPropertyChanged(nameof(NotEnteredMarker));
                OnPropertyChanged(nameof(EnteredMarkerBrush));
            }
        }

        /// <summary>
        /// Not serialized, so a row read back from JSON starts with this flag false and the markers
        /// treat it as not bonus-ready.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public bool BonusReady
        {
            get => _bonusReady;
            set
            {
                if (_bonusReady == value)
                {
                    return;
                }

                _bonusReady = value;
                OnPropertyChanged(nameof(BonusReady));
                OnPropertyChanged(nameof(EnteredMarker));
                OnPropertyChanged(nameof(NotEnteredMarker));
                OnPropertyChanged(nameof(EnteredMarkerBrush));
            }
        }

        /// <summary>
        /// Writes the backing text field directly rather than through BonusScoreText, so no parse
        /// runs and no second round of notifications fires; zero is shown as empty text, e.g. 5
        /// gives "5" and 0 gives "".
        /// </summary>
        public int BonusScore
        {
            get => _bonusScore;
            set
            {
                if (_bonusScore == value)
                {
                    return;
                }

                _bonusScore = value;
                _bonusScoreText = value == 0 ? string.Empty : value.ToString();
                OnPropertyChanged(nameof(BonusScore));
                OnPropertyChanged(nameof(BonusScoreText));
                OnPropertyChanged(nameof(EnteredMarkerBrush));
            }
        }

        public bool WordBonusApplied
        {
            get => _wordBonusApplied;
            set
            {
                if (_wordBonusApplied == value)
                {
                    return;
                }

                _wordBonusApplied = value;
                OnPropertyChanged(nameof(WordBonusApplied));
            }
        }

        public bool AnswerCorrect
        {
            get => _answerCorrect;
            set
            {
                if (_answerCorrect == value)
                {
                    return;
                }

                _answerCorrect = value;
                OnPropertyChanged(nameof(AnswerCorrect));
                OnPropertyChanged(nameof(StatusText));
                OnPropertyChanged(nameof(EnteredMarker));
                OnPropertyChanged(nameof(EnteredMarkerBrush));
            }
        }

        private string _bonusScoreText = string.Empty;

        /// <summary>
        /// Typed form of the bonus. Input is trimmed and null becomes empty. Only parseable input
        /// updates the score, clamped to -9999..9999, so " 12345 " stores the text "12345" but a
        /// score of 9999. Empty or non-numeric input changes only the text and leaves BonusScore as
        /// it was.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string BonusScoreText
        {
            get => _bonusScoreText;
            set
            {
                var normalized = value?.Trim() ?? string.Empty;
                if (_bonusScoreText == normalized)
                {
                    return;
                }

                _bonusScoreText = normalized;
                if (int.TryParse(normalized, out var parsed))
                {
                    _bonusScore = Math.Clamp(parsed, -9999, 9999);
                    OnPropertyChanged(nameof(BonusScore));
                    OnPropertyChanged(nameof(EnteredMarkerBrush));
                }

                OnPropertyChanged(nameof(BonusScoreText));
            }
        }

        /// <summary>
        /// Reads "Credited: &lt;answer&gt;" or "No credit: &lt;answer&gt;" once entered, for
        /// example "No credit: Paris"; otherwise "Not entered".
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string StatusText => Entered
            ? $"{(AnswerCorrect ? "Credited" : "No credit")}: {Answer}"
            : "Not entered";

        /// <summary>
        /// An entered row shows its tick or cross and the answer. A row that is only bonus-ready
        /// shows a bare tick with no answer. Any other row shows nothing, leaving NotEnteredMarker
        /// to fill that space.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string EnteredMarker
        {
            get
            {
                if (Entered)
                {
                    return $"{(AnswerCorrect ? "✓" : "✗")} ENTERED {Answer}";
                }

                return BonusReady ? "✓ ENTERED" : string.Empty;
            }
        }

        /// <summary>
        /// Green only when the row is entered or bonus-ready and passes the test for its case.
        /// Bonus-ready rows pass when the bonus is above zero, even if also entered; other rows
        /// pass when the answer is correct. So an entered, correct, bonus-ready row with bonus 0 is
        /// red. A new brush is built on every read.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.Brush EnteredMarkerBrush => new System.Windows.Media.SolidColorBrush(
            (Entered || BonusReady) && (BonusReady ? BonusScore > 0 : AnswerCorrect)
                ? System.Windows.Media.Color.FromArgb(255, 37, 165, 95)
                : System.Windows.Media.Color.FromArgb(255, 201, 58, 58));

        /// <summary>
        /// Empty whenever EnteredMarker can have text, so exactly one of the two markers is
        /// visible.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string NotEnteredMarker => Entered || BonusReady
            ? string.Empty
            : "Not entered";

        /// <summary>
        /// Even indexes get white rows and odd indexes light blue, e.g. index 3 is blue.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.Brush RowBrush => new System.Windows.Media.SolidColorBrush(
            DisplayIndex % 2 == 0
                ? System.Windows.Media.Color.FromArgb(255, 255, 255, 255)
                : System.Windows.Media.Color.FromArgb(255, 214, 226, 239));

        /// <summary>
        /// Button colours invert with the row: a black button with white text on even rows, and a
        /// white button with black text on odd rows.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.Brush ScoreButtonBrush => new System.Windows.Media.SolidColorBrush(
            DisplayIndex % 2 == 0
                ? System.Windows.Media.Color.FromArgb(255, 0, 0, 0)
                : System.Windows.Media.Color.FromArgb(255, 255, 255, 255));

        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.Brush ScoreButtonForeground => new System.Windows.Media.SolidColorBrush(
            DisplayIndex % 2 == 0
                ? System.Windows.Media.Color.FromArgb(255, 255, 255, 255)
                : System.Windows.Media.Color.FromArgb(255, 0, 0, 0));

        /// <summary>
        /// Copies one row's state onto this instance through the setters, so bound views see every
        /// change. TeamId and DisplayIndex are left as they are. TeamNumber and TeamName are plain
        /// auto-properties, so copying them raises no notification. The source must not be null.
        /// </summary>
        internal void ApplyFrom(ScoreRow source)
        {
            TeamNumber = source.TeamNumber;
            TeamName = source.TeamName;
            RoundScore = source.RoundScore;
            TotalScore = source.TotalScore;
            Answer = source.Answer;
            BonusScore = source.BonusScore;
            Entered = source.Entered;
            BonusReady = source.BonusReady;
            WordBonusApplied = source.WordBonusApplied;
            AnswerCorrect = source.AnswerCorrect;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Every caller passes a name explicitly, so the CallerMemberName default is not relied on
        /// here.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// One team's row for adjusting a running total. It holds an amount, a readiness flag that
    /// follows that amount, and the total the adjustment would produce.
    /// </summary>
    internal sealed class ScoreCorrectionRow : INotifyPropertyChanged
    {
        public int TeamNumber { get; set; }
        public string TeamId { get; set; } = string.Empty;
        public string TeamName { get; set; } = string.Empty;

        private int _totalScore;
        private int _correctionAmount;
        private bool _correctionReady;
        private bool _wordBonusApplied;
        private string _correctionAmountText = string.Empty;

        private int _displayIndex;

        /// <summary>
        /// Only RowBrush reads this index, unlike ScoreRow, which also recolours its buttons.
        /// </summary>
        public int DisplayIndex
        {
            get => _displayIndex;
            set
            {
                if (_displayIndex == value)
                {
                    return;
                }

                _displayIndex = value;
                OnPropertyChanged(nameof(DisplayIndex));
                OnPropertyChanged(nameof(RowBrush));
            }
        }

        public int TotalScore
        {
            get => _totalScore;
            set
            {
                if (_totalScore == value)
                {
                    return;
                }

                _totalScore = value;
                OnPropertyChanged(nameof(TotalScore));
                OnPropertyChanged(nameof(CorrectedTotal));
            }
        }

        /// <summary>
        /// The word-bonus flag only changes the status label and its colour; it is not added into
        /// CorrectedTotal.
        /// </summary>
        public bool WordBonusApplied
        {
            get => _wordBonusApplied;
            set
            {
                if (_wordBonusApplied == value)
                {
                    return;
                }

                _wordBonusApplied = value;
                OnPropertyChanged(nameof(WordBonusApplied));
                OnPropertyChanged(nameof(CorrectionStatus));
                OnPropertyChanged(nameof(CorrectionStatusBrush));
                OnPropertyChanged(nameof(RowBrush));
            }
        }

        /// <summary>
        /// Rewrites the text without parsing, raises the corrected total, then derives readiness
        /// from the new amount: -10 gives text "-10" and ready, while 0 gives empty text and not
        /// ready.
        /// </summary>
        public int CorrectionAmount
        {
            get => _correctionAmount;
            set
            {
                if (_correctionAmount == value)
                {
                    return;
                }

                _correctionAmount = value;
                _correctionAmountText = value == 0 ? string.Empty : value.ToString();
                OnPropertyChanged(nameof(CorrectionAmount));
                OnPropertyChanged(nameof(CorrectionAmountText));
                OnPropertyChanged(nameof(CorrectedTotal));
                CorrectionReady = value != 0;
            }
        }

        /// <summary>
        /// Typed form of the correction. Text is trimmed and null becomes empty. Parseable text
        /// sets the amount, clamped to -9999..9999, and readiness follows it. Blank text resets the
        /// amount to 0 and clears readiness. Other text, such as "12a", updates only the string and
        /// leaves the amount and readiness untouched.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string CorrectionAmountText
        {
            get => _correctionAmountText;
            set
            {
                var normalized = value?.Trim() ?? string.Empty;
                if (_correctionAmountText == normalized)
                {
                    return;
                }

                _correctionAmountText = normalized;
                if (int.TryParse(normalized, out var parsed))
                {
                    _correctionAmount = Math.Clamp(parsed, -9999, 9999);
                    OnPropertyChanged(nameof(CorrectionAmount));
                    OnPropertyChanged(nameof(CorrectedTotal));
                    CorrectionReady = _correctionAmount != 0;
                }
                else if (string.IsNullOrWhiteSpace(normalized))
                {
                    _correctionAmount = 0;
                    OnPropertyChanged(nameof(CorrectionAmount));
                    OnPropertyChanged(nameof(CorrectedTotal));
                    CorrectionReady = false;
                }

                OnPropertyChanged(nameof(CorrectionAmountText));
            }
        }

        /// <summary>
        /// Not serialized. It is set from the amount by both amount setters, and CorrectionStatus
        /// and its brush read it.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public bool CorrectionReady
        {
            get => _correctionReady;
            set
            {
                if (_correctionReady == value)
                {
                    return;
                }

                _correctionReady = value;
                OnPropertyChanged(nameof(CorrectionReady));
                OnPropertyChanged(nameof(CorrectionStatus));
                OnPropertyChanged(nameof(CorrectionStatusBrush));
            }
        }

        /// <summary>
        /// The total after the pending change, e.g. TotalScore 120 with amount -15 gives 105. Both
        /// amount setters and TotalScore raise it.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public int CorrectedTotal => TotalScore + CorrectionAmount;

        /// <summary>
        /// A pending correction takes precedence over the word-bonus label. The "+25" is fixed
        /// text, not a value computed here.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string CorrectionStatus => CorrectionReady
            ? "✓ READY"
            : (WordBonusApplied ? "✓ WORD BONUS +25" : "No change");

        /// <summary>
        /// Green when either a correction is pending or the word bonus is set, grey otherwise,
        /// matching the two ticked cases of CorrectionStatus.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.Brush CorrectionStatusBrush => new System.Windows.Media.SolidColorBrush(
            CorrectionReady || WordBonusApplied
                ? System.Windows.Media.Color.FromArgb(255, 22, 138, 69)
                : System.Windows.Media.Color.FromArgb(255, 98, 98, 98));

        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.Brush RowBrush => new System.Windows.Media.SolidColorBrush(
            DisplayIndex % 2 == 0
                ? System.Windows.Media.Color.FromArgb(255, 255, 255, 255)
                : System.Windows.Media.Color.FromArgb(255, 214, 226, 239));

        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

}
