/*
 * Checks that Clone of the profile parameters copies every public instance field and shares
 * nothing that later changes could reach. Reflection sets each field to a value that differs from
 * the constructor's default, so a field left out by Clone would still hold its default and fail
 * the equality check. Then each field of the copy is changed, and the original must keep its
 * value.
 */
using System;
using System.Reflection;
using aldenor.Achse;
using aldenor.DGM_VD;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 15: the profile parameters and their copy.</summary>
    public class ProfilParameterTests
    {
        /// <summary>A value of the field's type that differs from the constructor's default.</summary>
        private static object Anders(Type t, object alt)
        {
            // Each branch derives a value that differs from the current one for its type, so a
            // copy that kept the constructor's default shows up.
            if (t == typeof(bool)) return !(bool)alt;
            if (t == typeof(int)) return (int)alt + 7;
            if (t == typeof(double)) return (double)alt + 3.5;
            if (t == typeof(string)) return alt + "X";
            // A new diagram instance replaces the default one; equality then goes through
            // aldenorDiagramm's Equals.
            if (t == typeof(aldenorDiagramm)) return new aldenorDiagramm(eAchsTyp.Linear, eAchsTyp.Linear);
            // A field of any other type stops the test here, so a new field type must be added to
            // Anders first.
            throw new InvalidOperationException("Feldtyp " + t);
        }

        [Fact]
        public void Clone_copies_every_field_and_stays_apart_from_the_original()
        {
            CL_aldenorDGM_Parameter_Profil clOrg = new CL_aldenorDGM_Parameter_Profil();
            // Only public instance fields are covered; properties and non-public fields are not
            // checked.
            FieldInfo[] vclFelder = typeof(CL_aldenorDGM_Parameter_Profil).GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo f in vclFelder)
                f.SetValue(clOrg, Anders(f.FieldType, f.GetValue(clOrg)));

            CL_aldenorDGM_Parameter_Profil clKopie = clOrg.Clone();

            foreach (FieldInfo f in vclFelder)
                Assert.Equal(f.GetValue(clOrg), f.GetValue(clKopie));

            foreach (FieldInfo f in vclFelder)
            {
                object clWert = f.GetValue(clOrg);
                // The copy's field gets a value that differs from what it holds now; the original
                // must still show its earlier value.
                f.SetValue(clKopie, Anders(f.FieldType, f.GetValue(clKopie)));
                Assert.Equal(clWert, f.GetValue(clOrg));
            }
        }
    }
}
