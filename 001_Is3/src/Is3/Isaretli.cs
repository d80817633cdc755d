namespace Is3;
