using System;
using System.Linq;
using System.Windows.Forms;

namespace aldenorDGMVD.Tests
{
    /// <summary>
    /// Answers a modal dialog through its own controls: once a form of type T is shown,
    /// the given action fills its fields and clicks its button.
    /// </summary>
    internal sealed class DialogAnswer<T> : IDisposable where T : Form
    {
        private readonly Action<T> m_clAnswer;
        public int Count { get; private set; }

        private DialogAnswer(Action<T> clAnswer)
        {
            m_clAnswer = clAnswer;
            Application.Idle += OnIdle;
        }

        public static DialogAnswer<T> When(Action<T> clAnswer) => new DialogAnswer<T>(clAnswer);

        private void OnIdle(object sender, EventArgs e)
        {
            T clForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (clForm == null) return;
            Count++;
            m_clAnswer(clForm);
        }

        /// <summary>Control of the form by its name.</summary>
        public static TC Get<TC>(Form clForm, string csName) where TC : Control
            => (TC)clForm.Controls.Find(csName, true).Single();

        public static void Click(Form clForm, string csButton) => Get<Button>(clForm, csButton).PerformClick();

        public void Dispose() => Application.Idle -= OnIdle;
    }
}
