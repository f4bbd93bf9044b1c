namespace LanraVex;

internal sealed class MainForm : Form
{
}
