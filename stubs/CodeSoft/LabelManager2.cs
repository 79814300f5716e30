// Stand-in for the CodeSoft label program (interop namespace LabelManager2), which is not here.
// A template is a text file with one form-variable name a line. Printing appends the filled
// label, once a copy, to a plain-text spool file beside the template (<template>.spool).
using System;
using System.Collections.Generic;
using System.IO;

namespace LabelManager2
{
    public class ApplicationClass
    {
        public ApplicationClass()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; }
        public Document ActiveDocument { get; internal set; }

        public void Quit()
        {
            ActiveDocument = null;
        }
    }

    public class Documents
    {
        private readonly ApplicationClass application;

        internal Documents(ApplicationClass application)
        {
            this.application = application;
        }

        public Document Open(string strDocName, bool ReadOnly = false)
        {
            return application.ActiveDocument = new Document(strDocName);
        }

        public void CloseAll(bool Save)
        {
            application.ActiveDocument = null;
        }
    }

    public class Document
    {
        internal Document(string fullName)
        {
            FullName = fullName;
            foreach (string line in File.ReadAllLines(fullName))
            {
                if (line.Trim() != "") Variables.FormVariables.Add(line.Trim());
            }
        }

        public string FullName { get; }
        public Printer Printer { get; } = new Printer();
        public Variables Variables { get; } = new Variables();

        /// <summary>Appends the label Quantity times to the spool file; returns the copies printed.</summary>
        public int PrintDocument(int Quantity = 1)
        {
            using (StreamWriter writer = File.AppendText(FullName + ".spool"))
            {
                for (int i = 0; i < Quantity; i++)
                {
                    writer.WriteLine("[" + Printer.Name + "]");
                    foreach (Variable variable in Variables.FormVariables.All)
                    {
                        writer.WriteLine(variable.Name + "=" + variable.Value);
                    }
                }
            }
            return Quantity;
        }
    }

    public class Printer
    {
        public string Name { get; private set; } = "";

        /// <summary>Any non-empty printer name is accepted.</summary>
        public bool SwitchTo(string strPrinterName, string strPortName = "", bool DirectAccess = false)
        {
            if (string.IsNullOrEmpty(strPrinterName)) return false;
            Name = strPrinterName;
            return true;
        }
    }

    public class Variables
    {
        public FormVariables FormVariables { get; } = new FormVariables();
    }

    public class FormVariables
    {
        private readonly List<Variable> variables = new List<Variable>();

        internal IEnumerable<Variable> All { get { return variables; } }

        internal void Add(string name)
        {
            variables.Add(new Variable(name));
        }

        /// <summary>The variable of that name; a name the template lacks throws.</summary>
        public Variable Item(object Index)
        {
            Variable found = variables.Find(v => v.Name == Index as string);
            if (found == null) throw new ArgumentException("no form variable " + Index);
            return found;
        }
    }

    public class Variable
    {
        internal Variable(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Value { get; set; } = "";
    }
}
