using System.Text.Json;




namespace Is3.Tipler
{
}
