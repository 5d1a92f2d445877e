using System.Windows.Automation;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews;

public partial class ProductSearchView
{

    public ProductSearchView()
    {
      
        InitializeComponent();
        // Runs for typing and for pasting alike, since both raise TextChanged.
        searchTextbox.TextChanged += (o, e) =>
        {

            replaceChar(o, e);
           
        };
    }

    private void replaceChar(object sender, TextChangedEventArgs e)
    {
        TextBox textBox = (TextBox)sender;

        // The change block merges all replacements into one undo unit and defers the nested
        // TextChanged until the loop ends.
        using (textBox.DeclareChangeBlock())
            foreach (var change in e.Changes)
            {
               
                // A change can represent an addition, a removal, or both, which is a replacement.
                // AddedLength will be zero if it's just a removal.
                if (change.AddedLength == 0)
                    continue;

                // The change introduced new characters that need to be reviewed
                // Select the characters that need to be changed
                textBox.Select(change.Offset, change.AddedLength);

                // Then convert the selection so only friendly characters remain
                if (textBox.SelectedText.Contains("'") || 
                    textBox.SelectedText.Contains("`") || 
                    textBox.SelectedText.Contains("´") || 
                    textBox.SelectedText.Contains("~"))
                {
                    // Replace keeps the length, so each character swap is one for one and the
                    // caret math below stays valid. Assigning SelectedText raises TextChanged
                    // again; the new text holds only hyphens, so the nested pass finds nothing to
                    // replace and stops.
                    textBox.SelectedText = textBox.SelectedText.Replace("'", "-").Replace("`", "-").Replace("´", "-").Replace("~", "-");
                }

                // Finally set the selection to the end so no characters are selected
                textBox.Select(change.Offset + change.AddedLength, 0);
            }
    }
}
