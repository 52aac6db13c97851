/*
 * Tests the integer, real, string and check box controls: parsing, range, required, mask and
 * length rules, the exact messages they give, and how typed text or SetValue reaches their values.
 * Tests either type into the TextBox behind SnapControl, which raises ValueChanged, or call
 * SetValue and then ask bIsValid or a whole form for the error. Messages from the form carry an
 * "Invalid value for NAME : " prefix that bIsValid messages lack.
 */
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Xunit;

public class EditControlTests
{
    /// <summary>
    /// Runs the form's validation and returns the joined error text, which is empty when every
    /// control passes.
    /// </summary>
    private static string Validate(BaseForm form)
    {
        string strError = string.Empty;
        form.bValidateDialog(ref strError, true);
        return strError;
    }

    [Fact]
    public void EditIntControlTakesTypedIntegersWithinItsRange()
    {
        EditIntControl edit = new EditIntControl { Name = "COUNT", MinimumValue = 1, MaximumValue = 10 };
        ToolForm form = new ToolForm().Showing(edit);
        int iChanges = 0;
        edit.ValueChanged += (s, e) => iChanges++;
        ((TextBox)edit.SnapControl).Text = "7";
        Assert.Equal(7, edit.Value);
        Assert.Equal(7, edit.CurrentValue());
        Assert.Equal(1, iChanges);
        Assert.Equal("", Validate(form));

        ((TextBox)edit.SnapControl).Text = "12";
        Assert.Equal("Invalid value for COUNT : An integer in the range 1 <= i <= 10 is required.", Validate(form));
    }

    /// <summary>
    /// In the message, &lt;= marks an inclusive bound and &lt; an exclusive one.
    /// </summary>
    [Theory]
    [InlineData(true, true, "An integer in the range 1 <= i <= 10 is required.")]
    [InlineData(true, false, "An integer in the range 1 <= i < 10 is required.")]
    [InlineData(false, true, "An integer in the range 1 < i <= 10 is required.")]
    [InlineData(false, false, "An integer in the range 1 < i < 10 is required.")]
    public void IntegerRangeMessageNamesBothBounds(bool bMinIncl, bool bMaxIncl, string strMessage)
    {
        EditIntControl edit = new EditIntControl { MinimumValue = 1, MaximumValue = 10, MinimumValueInclusive = bMinIncl, MaximumValueInclusive = bMaxIncl };
        // Each failing value sits just past a bound: 0 when 1 is allowed and 1 itself when it is
        // not, then 11 or 10 at the top. The value 5 passes in every case.
        edit.SetValue(bMinIncl ? 0 : 1);
        string strError = null;
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal(strMessage, strError);
        edit.SetValue(bMaxIncl ? 11 : 10);
        Assert.False(edit.bIsValid(ref strError));
        edit.SetValue(5);
        Assert.True(edit.bIsValid(ref strError));
    }

    [Fact]
    public void IntegerRulesForOneBoundParsingAndRequired()
    {
        // With only one bound, the message drops the range form: an exclusive 10 gives "less
        // than", and an inclusive 1 gives "greater than or equal to".
        EditIntControl edit = new EditIntControl { MaximumValue = 10, MaximumValueInclusive = false };
        string strError = null;
        edit.SetValue(10);
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("An integer less than 10 is required.", strError);

        edit = new EditIntControl { MinimumValue = 1 };
        edit.SetValue(0);
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("An integer greater than or equal to 1 is required.", strError);

        ((TextBox)edit.SnapControl).Text = "abc";
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("A valid integer is required.", strError);
        // Text that cannot be read makes iGetValue return -2147483647.
        Assert.Equal(-2147483647, edit.iGetValue());

        ((TextBox)edit.SnapControl).Text = "3000000000";
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("The input value is outside the range (-2147483648 to 2147483647) allowed for an integer", strError);

        ((TextBox)edit.SnapControl).Text = "";
        Assert.True(edit.bIsValid(ref strError));
        edit.Required = true;
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("A value is required.", strError);
    }

    [Fact]
    public void EditRealControlTakesTypedRealsWithinItsRange()
    {
        EditRealControl edit = new EditRealControl { Name = "SCALE", MinimumValue = 0, MaximumValue = 1, MaximumValueInclusive = false };
        ToolForm form = new ToolForm().Showing(edit);
        int iChanges = 0;
        edit.ValueChanged += (s, e) => iChanges++;
        ((TextBox)edit.SnapControl).Text = "0.5";
        Assert.Equal(0.5, edit.CurrentValue());
        Assert.Equal(1, iChanges);
        Assert.Equal("", Validate(form));

        ((TextBox)edit.SnapControl).Text = "1";
        // 1 fails because the maximum is exclusive; real messages write x for the value.
        Assert.Equal("Invalid value for SCALE : A value in the range 0 <= x < 1 is required.", Validate(form));
        ((TextBox)edit.SnapControl).Text = "x";
        // Unreadable text yields -1e32 and is reported as not a valid real.
        Assert.Equal(-1e32, edit.CurrentValue());
        Assert.Equal("Invalid value for SCALE : A valid real value is required.", Validate(form));
    }

    [Fact]
    public void RealRulesForOneBoundAndExclusiveMinimum()
    {
        string strError = null;
        EditRealControl edit = new EditRealControl { MinimumValue = 0, MinimumValueInclusive = false };
        edit.SetValue(0);
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("A value greater than 0 is required.", strError);

        // With both bounds given, the exclusive minimum shows as 0 < x.
        edit = new EditRealControl { MinimumValue = 0, MaximumValue = 1, MinimumValueInclusive = false };
        edit.SetValue(0);
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("A value in the range 0 < x <= 1 is required.", strError);

        // A maximum given alone is inclusive, so 3 fails against 2.5.
        edit = new EditRealControl { MaximumValue = 2.5 };
        edit.SetValue(3);
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("A value less than or equal to 2.5 is required.", strError);
    }

    [Fact]
    public void RealDecimalPlacesAndFormatting()
    {
        EditRealControl edit = new EditRealControl { DecimalPlaces = 2 };
        edit.SetValue(3.14159);
        // DecimalPlaces changes only the text: the value keeps 3.14159, and -1 shows it in full.
        Assert.Equal("3.14", ((TextBox)edit.SnapControl).Text);
        Assert.Equal(3.14159, edit.CurrentValue());
        edit.DecimalPlaces = -1;
        Assert.Equal("3.14159", ((TextBox)edit.SnapControl).Text);
        // -1e32, the value unreadable text produces, shows as empty text.
        edit.SetValue(-1e32);
        Assert.Equal("", ((TextBox)edit.SnapControl).Text);

        // FormatDouble drops tiny representation error, so a value a hair from a shorter number
        // prints as that number; very large values use exponent form.
        Assert.Equal("1", EditRealControl.FormatDouble(1.0000000001));
        Assert.Equal("1.25", EditRealControl.FormatDouble(1.2500000000001));
        Assert.Equal("3", EditRealControl.FormatDouble(2.9999999999));
        Assert.Equal("-3", EditRealControl.FormatDouble(-2.9999999999));
        Assert.Equal("1.3", EditRealControl.FormatDouble(1.29999999999));
        Assert.Equal("1E+20", EditRealControl.FormatDouble(1e20));
    }

    [Fact]
    public void EditStringControlChecksRequiredTextAgainstItsMask()
    {
        EditStringControl edit = new EditStringControl { Name = "CODE", Required = true, Mask = "^[A-Z]+$" };
        ToolForm form = new ToolForm().Showing(edit);
        // Text is trimmed: blank text counts as missing, and " AB " is kept as "AB".
        edit.SetValue("  ");
        Assert.Equal("Invalid value for CODE : A value is required.", Validate(form));
        edit.SetValue(" AB ");
        Assert.Equal("", Validate(form));
        Assert.Equal("AB", edit.CurrentValue());
        edit.SetValue("ab");
        // Lower case fails the mask, and the default message quotes the mask itself.
        Assert.Equal("Invalid value for CODE : Input text is not valid use ^[A-Z]+$ mask.", Validate(form));
    }

    [Fact]
    public void StringMaskMessageEmptyTextAndLength()
    {
        string strError = null;
        EditStringControl edit = new EditStringControl { Mask = "^[0-9]+$", MaskValidationError = "Digits only." };
        // Empty text passes the mask check while Required is off; MaskValidationError replaces the
        // default mask message.
        edit.SetValue("");
        Assert.True(edit.bIsValid(ref strError));
        edit.SetValue("x1");
        Assert.False(edit.bIsValid(ref strError));
        Assert.Equal("Digits only.", strError);

        edit = new EditStringControl { Required = true, MaximumLength = 3 };
        edit.SetValue("abcd");
        Assert.False(edit.bIsValid(ref strError));
        // Four characters exceed MaximumLength 3.
        Assert.Equal("The maximum length of this text cannot exceed 3.", strError);
    }

    [Fact]
    public void CheckBoxControlBubblesClicksAndReportsItsValue()
    {
        CheckBoxControl check = new CheckBoxControl { Text = "Shade" };
        int iChanged = 0;
        check.CheckedChanged += (s, e) => iChanged++;
        ToolForm form = new ToolForm().Showing(check);
        // A click on the inner control toggles Checked on the outer control and raises its
        // CheckedChanged once.
        Testing.Click(check.SnapControl);
        Assert.True(check.Checked);
        Assert.Equal(1, check.CurrentValue());
        Assert.Equal(1, iChanged);
        // Any non-zero value checks the box, so 5 reads back as 1.
        check.SetCurrentValue(5);
        Assert.Equal(1, check.CurrentValue());
        check.SetCurrentValue(0);
        Assert.Equal(0, check.CurrentValue());
        form.Close();
    }
}
